using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

/// <summary>
/// A flag only; the followed unit is not stored here.
/// </summary>
[Game]
/// Use if unit follows another unit 
public class FollowingComponent : IComponent { }
