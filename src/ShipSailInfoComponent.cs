/*
 * Game component holding a Cloth, default cloth values and a maxMoveSpeedReciprocal float.
 */
using UnityEngine;
using Entitas;

[Game]
public class ShipSailInfoComponent : IComponent
{
    public Cloth cloth;

    public Vector3 defaultClothValues;
    public float maxMoveSpeedReciprocal;
}
