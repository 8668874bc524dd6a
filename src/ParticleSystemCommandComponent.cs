/*
 * Unique request listing particle-system keys; ParticleSystemHandler skips it when the array is
 * null or empty.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Framework]
[Unique]
public class ParticleSystemCommandComponent : IComponent
{
    public ParticleSystemKey[] targetParticles;
}
