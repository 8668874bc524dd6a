/*
 * Holds a list of Vector3 positions; it is null until assigned.
 */
using Entitas;
using UnityEngine;
using System.Collections.Generic;

[Game]
public class PositionHistoryComponent : IComponent {
    public List<Vector3> value;
}
