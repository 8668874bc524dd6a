// Stand-in for Behavior Designer's shared variables (BehaviorDesigner.Runtime.SharedVariable and the Shared types).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    /// <summary>A named value that the tasks of a tree share; "none" while it is not bound to a tree variable.</summary>
    [Serializable, System.Text.Json.Serialization.JsonConverter(typeof(Tasks.NamedType<SharedVariable>))]
    public abstract class SharedVariable
    {
        public string Name = "";
        public bool IsShared;
        public bool IsNone => IsShared && string.IsNullOrEmpty(Name);

        internal SharedVariable Copy() => (SharedVariable)MemberwiseClone();

        public abstract object GetValue();
        public abstract void SetValue(object value);
    }

    [Serializable]
    public abstract class SharedVariable<T> : SharedVariable
    {
        [SerializeField] protected T mValue;

        public T Value
        {
            get { return mValue; }
            set { mValue = value; }
        }

        public override object GetValue() => mValue;

        public override void SetValue(object value) => mValue = value == null ? default(T) : (T)value;
    }

    [Serializable]
    public class SharedFloat : SharedVariable<float>
    {
        public static implicit operator SharedFloat(float value) => new SharedFloat { mValue = value };
    }

    [Serializable]
    public class SharedInt : SharedVariable<int>
    {
        public static implicit operator SharedInt(int value) => new SharedInt { mValue = value };
    }

    [Serializable]
    public class SharedBool : SharedVariable<bool>
    {
        public static implicit operator SharedBool(bool value) => new SharedBool { mValue = value };
    }

    [Serializable]
    public class SharedVector3 : SharedVariable<Vector3>
    {
        public static implicit operator SharedVector3(Vector3 value) => new SharedVector3 { mValue = value };
    }

    [Serializable]
    public class SharedGameObjectList : SharedVariable<List<GameObject>>
    {
        public static implicit operator SharedGameObjectList(List<GameObject> value) => new SharedGameObjectList { mValue = value };
    }
}
