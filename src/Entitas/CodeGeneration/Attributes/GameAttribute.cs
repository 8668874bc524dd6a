using System;

namespace Entitas.CodeGeneration.Attributes {

    /// <summary>
    /// Marks a component as belonging to the Game context for the Entitas code generator.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class GameAttribute : ContextAttribute {
    }
}
