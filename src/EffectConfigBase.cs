/*
 * Abstract base for the effect config assets; it adds no members.
 */
using UnityEngine;

public abstract class EffectConfigBase : ScriptableObject
{
}
