/*
 * Game component holding a ShipConfig reference in value.
 */
using UnityEngine;
using Entitas;

[Game]
public class ShipConfigComponent : IComponent
{
    public ShipConfig value;
}
