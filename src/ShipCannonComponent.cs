/*
 * Game component referencing a GameObject through its value field.
 */
using UnityEngine;
using Entitas;

[Game]
public class ShipCannonComponent : IComponent
{
    public GameObject value;
}
