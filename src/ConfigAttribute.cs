/// <summary>
/// Tags components for the "Config" context; the name handed to the base identifies that context.
/// </summary>
public sealed class ConfigAttribute : Entitas.CodeGeneration.Attributes.ContextAttribute {

    public ConfigAttribute() : base("Config") {
    }
}
