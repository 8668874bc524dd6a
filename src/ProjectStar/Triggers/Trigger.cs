/*
 * Asset that groups a trigger's events, conditions and actions in three serialized lists.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace ProjectStar.Triggers {
  [Serializable]
  public class Trigger : ScriptableObject {
    public List<TriggerEvent> events;
    public List<TriggerCondition> conditions;
    public List<TriggerAction> actions;
  }
}
