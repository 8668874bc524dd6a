using System;

namespace Gardaro
{
    /// <summary>
    /// Names the Entitas context ("gui", ...) whose entity a MonoBehaviour is linked to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ContextAttribute : Attribute
    {
        public readonly string name;

        public ContextAttribute(string name)
        {
            this.name = name;
        }
    }
}
