/*
 * Flag component in the Game context with no fields.
 */
using Entitas;

[Game]
public class SaveParrotDestructibleColliderComponent : IComponent {}
