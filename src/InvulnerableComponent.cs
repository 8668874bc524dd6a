using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

//The entity cannot be hurt (and must obey all other rules associated with being attacked)
[Game]
public class InvulnerableComponent : IComponent {}
