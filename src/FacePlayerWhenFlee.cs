/*
 * Fieldless Game-context flag, so its only state is presence or absence on an entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class FacePlayerWhenFlee : IComponent { }
