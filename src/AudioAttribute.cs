/*
 * Marks component classes as belonging to the context named Audio.
 */
using Entitas.CodeGeneration.Attributes;

public sealed class AudioAttribute : Entitas.CodeGeneration.Attributes.ContextAttribute {
    public AudioAttribute() : base("Audio") {
    }
}
