// Stand-in for PlayMaker's editor attributes (HutongGames.PlayMaker.ActionCategory, Tooltip, UIHint, ...): they only mark code.
using System;

namespace HutongGames.PlayMaker
{
    /// <summary>
    /// PlayMaker's VariableType has many more members, such as Float and Int.
    /// </summary>
    public enum VariableType
    {
        GameObject,
        Object,
    }

    /// <summary>
    /// Only four of PlayMaker's UIHint values exist here.
    /// </summary>
    public enum UIHint
    {
        TextArea,
        Description,
        Variable,
        FsmEnum,
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActionCategoryAttribute : Attribute
    {
        public string Category { get; }
        public ActionCategoryAttribute(string category) { Category = category; }
    }

    public sealed class TooltipAttribute : Attribute
    {
        public string Text { get; }
        public TooltipAttribute(string text) { Text = text; }
    }

    public sealed class UIHintAttribute : Attribute
    {
        public UIHint Hint { get; }
        public UIHintAttribute(UIHint hint) { Hint = hint; }
    }

    public sealed class RequiredFieldAttribute : Attribute { }

    public sealed class ReadonlyAttribute : Attribute { }

    public sealed class ActionSectionAttribute : Attribute
    {
        public string Section { get; }
        public ActionSectionAttribute(string section) { Section = section; }
    }

    public sealed class TitleAttribute : Attribute
    {
        public string Text { get; }
        public TitleAttribute(string text) { Text = text; }
    }

    public sealed class NoteAttribute : Attribute
    {
        public string Text { get; }
        public NoteAttribute(string text) { Text = text; }
    }

    /// <summary>Hides the field in the editor while the named bool member of the action is true.</summary>
    public sealed class HideIfAttribute : Attribute
    {
        public string Test { get; }
        public HideIfAttribute(string test) { Test = test; }
    }

    /// <summary>The element type and size limits an FsmArray field allows.</summary>
    public sealed class ArrayEditorAttribute : Attribute
    {
        public VariableType VariableType { get; }
        public Type ObjectType { get; }
        public string ElementName { get; }
        public int FixedSize { get; }
        public int MinSize { get; }
        public int MaxSize { get; }

        public ArrayEditorAttribute(VariableType variableType, string elementName = "", int fixedSize = 0, int minSize = 0, int maxSize = 65536)
        {
            VariableType = variableType;
            ElementName = elementName;
            FixedSize = fixedSize;
            MinSize = minSize;
            MaxSize = maxSize;
        }

        public ArrayEditorAttribute(Type objectType, string elementName = "", int fixedSize = 0, int minSize = 0, int maxSize = 65536)
            : this(VariableType.Object, elementName, fixedSize, minSize, maxSize)
        {
            ObjectType = objectType;
        }
    }
}
