using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

//Use to mark whether or not a projectile can collide with other entities that have projectile collision enabled
public class ProjectileCollidableComponent : IComponent {}
