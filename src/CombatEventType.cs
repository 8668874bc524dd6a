/*
 * Two combat event kinds, attack and heal, with ATTACK as the zero default.
 */
using UnityEngine;

public enum CombatEventType
{
    ATTACK,
    HEAL,
}
