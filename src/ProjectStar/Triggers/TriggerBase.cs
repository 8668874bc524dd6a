/*
 * Shared ScriptableObject base that trigger events, conditions, actions and values derive from.
 */
using UnityEngine;

namespace ProjectStar.Triggers
{
    public abstract class TriggerBase : ScriptableObject
    {
    }
}
