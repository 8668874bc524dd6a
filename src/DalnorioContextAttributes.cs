namespace Dalnorio.Attributes {

    /// <summary>
    /// The name passed to the base selects which context a component joins.
    /// </summary>
    public sealed class WorldAttribute : Entitas.CodeGeneration.Attributes.ContextAttribute {

        public WorldAttribute() : base("World") {
        }
    }

    /// <summary>
    /// Components marked with this attribute join the View context.
    /// </summary>
    public sealed class ViewAttribute : Entitas.CodeGeneration.Attributes.ContextAttribute {

        public ViewAttribute() : base("View") {
        }
    }
}
