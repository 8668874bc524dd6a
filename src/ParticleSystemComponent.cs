/*
 * Unique holder of the ParticleSystemBehaviour that ParticleSystemHandler repositions.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Framework]
[Unique]
public class ParticleSystemComponent : IComponent
{
    public ParticleSystemBehaviour particleSystemBehaviour;
}
