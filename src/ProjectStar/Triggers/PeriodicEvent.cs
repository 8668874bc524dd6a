/*
 * Timer trigger event whose duration sets the time between firings.
 */
using UnityEngine;

namespace ProjectStar.Triggers {
  [TriggerEvent(Category = "Timer", Description = "This event fires periodically whenever the time specified elapses.")]
  public class PeriodicEvent : TriggerEvent {
    public float duration;
  }
}
