using System;

namespace Entitas.CodeGeneration.Attributes {

    /// <summary>
    /// Marks a component as belonging to the AI context for the Entitas code generator.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class AIAttribute : ContextAttribute {
    }
}
