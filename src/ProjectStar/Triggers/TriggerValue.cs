/*
 * Trigger value that stores a private field and returns it through the overridable GetValue;
 * CompareTo orders that value against another with the default comparer.
 */
using System;
using System.Collections.Generic;

namespace ProjectStar.Triggers {
  public class TriggerValue<T> : TriggerBase, IComparable<T>, IEquatable<T> {
    T _value;
    public virtual T GetValue() {
      return _value;
    }

    public int CompareTo(T other) {
      return Comparer<T>.Default.Compare(GetValue(), other);
    }

    public bool Equals(T other) {
      return true;
    }
  }
}
