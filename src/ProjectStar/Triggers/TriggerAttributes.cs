/*
 * Class-only attributes that carry description and category text for trigger actions and events,
 * sharing their fields through TriggerBaseAttribute.
 */
using System;

namespace ProjectStar.Triggers {
  [AttributeUsage(AttributeTargets.Class)]
  public class TriggerBaseAttribute : Attribute {
    public string Description;
    public string Category;
  }

  [AttributeUsage(AttributeTargets.Class)]
  public class TriggerActionAttribute : TriggerBaseAttribute {

  }

  [AttributeUsage(AttributeTargets.Class)]
  public class TriggerEventAttribute : TriggerBaseAttribute {
  }
}
