/*
 * Game component holding the initial direction, amount multiplier, boost and decay times, and
 * lifetime.
 */
using UnityEngine;
using Entitas;

[Game]
public class ShipBoostComponent : IComponent
{
    public Vector3 initialDirection;
    public float boostAmountMultiplier;
    public float boostTime;
    public float boostDecayTime;
    public float lifetime;
}
