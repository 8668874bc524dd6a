namespace Gardaro {

    /// <summary>
    /// Names the context ("gui", "game" ...) whose entity a MonoBehaviour links to.
    /// </summary>
    public sealed class ContextAttribute : Entitas.CodeGeneration.Attributes.ContextAttribute {

        public ContextAttribute(string contextName) : base(contextName) {
        }
    }
}
