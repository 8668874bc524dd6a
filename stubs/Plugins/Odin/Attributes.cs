// Stand-in for Odin Inspector's editor attributes (Sirenix.OdinInspector): they only mark code.
using System;

namespace Sirenix.OdinInspector
{
    /// <summary>Shows the member only while the named member (or "@expression") holds, or equals the value.</summary>
    public sealed class ShowIfAttribute : Attribute
    {
        public string Condition { get; }
        public object Value { get; }
        public ShowIfAttribute(string condition) { Condition = condition; }
        public ShowIfAttribute(string condition, object optionalValue) : this(condition) { Value = optionalValue; }
    }

    public sealed class HideIfAttribute : Attribute
    {
        public string Condition { get; }
        public HideIfAttribute(string condition) { Condition = condition; }
    }

    public sealed class LabelTextAttribute : Attribute
    {
        public string Text { get; }
        public LabelTextAttribute(string text) { Text = text; }
    }

    /// <summary>Names the method the editor calls when the member's value is changed in the inspector.</summary>
    public sealed class OnValueChangedAttribute : Attribute
    {
        public string Action { get; }
        public OnValueChangedAttribute(string action) { Action = action; }
    }
}
