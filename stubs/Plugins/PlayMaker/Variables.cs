// Stand-in for PlayMaker's variable types (HutongGames.PlayMaker.NamedVariable, FsmFloat, FsmGameObject, FsmArray ...).
using System;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    /// <summary>
    /// A value an action reads or writes. It is "none" when the action's field is set to use a
    /// variable but none was picked; <see cref="UsesVariable"/> when it reads a named variable.
    /// </summary>
    [Serializable]
    public abstract class NamedVariable
    {
        public string Name = "";
        public bool UseVariable;
        public bool IsNone => UseVariable && string.IsNullOrEmpty(Name);
        public bool UsesVariable => UseVariable && !string.IsNullOrEmpty(Name);
    }

    [Serializable]
    public class FsmFloat : NamedVariable
    {
        public float Value;
        public static implicit operator FsmFloat(float value) => new FsmFloat { Value = value };
    }

    [Serializable]
    public class FsmInt : NamedVariable
    {
        public int Value;
    }

    [Serializable]
    public class FsmBool : NamedVariable
    {
        public bool Value;
    }

    [Serializable]
    public class FsmString : NamedVariable
    {
        public string Value = "";
    }

    [Serializable]
    public class FsmVector3 : NamedVariable
    {
        public Vector3 Value;
    }

    [Serializable]
    public class FsmGameObject : NamedVariable
    {
        public GameObject Value;

        public void Clear() => Value = null;
    }

    /// <summary>A resizable array variable.</summary>
    [Serializable]
    public class FsmArray : NamedVariable
    {
        public object[] Values = new object[0];

        public int Length => Values.Length;

        public object Get(int index) => Values[index];

        public void Set(int index, object value) => Values[index] = value;

        public void Resize(int newLength) => Array.Resize(ref Values, newLength);

        public void Clear() => Values = new object[0];
    }
}
