/*
 * A per-entity interact-blocking flag and a unique, context-wide interact-blocking flag.
 */
using Entitas;
using UnityEngine;
using Entitas.CodeGeneration.Attributes;

[Game]
public class InteractBlockedComponent : IComponent { }

[Game]
[Unique]
public class GlobalInteractBlockedComponent : IComponent { }
