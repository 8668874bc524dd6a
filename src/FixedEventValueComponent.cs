/*
 * Combat component carrying a single integer event value.
 */
using UnityEngine;
using Entitas;

[Combat]
public class FixedEventValueComponent : IComponent
{
    public int value;
}
