/*
 * Ability extended with ship-only trigger flags for regular attack, special ammo attack and boost,
 * which can be combined as bits.
 */
using System;
using UnityEngine;

[Serializable]
public class ShipAbility : Ability
{
    public ShipActivationCondition shipActivationCondition;
    
    [Flags]
    public enum ShipActivationCondition
    {
        ON_SHIP_ATTACK_REGULAR     = 1 << 0,
        ON_SHIP_ATTACK_SPECIALAMMO = 1 << 1,
        ON_SHIP_BOOST              = 1 << 2
    }
}
