using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

//The entity cannot be hurt (but still MAY be KO'd and must obey all other rules associated with being attacked)
[Game]
public class InvincibleComponent : IComponent {}
