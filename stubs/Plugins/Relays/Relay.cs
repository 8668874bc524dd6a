// Stand-in for Sigtrap.Relays: typed event relays with persistent (AddListener) and one-time (AddOnce) listeners.
using System;
using System.Collections.Generic;

namespace Sigtrap.Relays
{
    public abstract class RelayBase<TDelegate> where TDelegate : Delegate
    {
        List<TDelegate> _listeners = new List<TDelegate>();
        List<TDelegate> _once = new List<TDelegate>();

        public bool AddListener(TDelegate listener, bool allowDuplicates = false) => Add(_listeners, listener, allowDuplicates);

        // The callers name the second flag autoRemoveKey; like AddListener's, it lets the same listener be queued twice.
        public bool AddOnce(TDelegate listener, bool autoRemoveKey = false) => Add(_once, listener, autoRemoveKey);

        public bool RemoveListener(TDelegate listener) => _listeners.Remove(listener);
        public bool RemoveOnce(TDelegate listener) => _once.Remove(listener);

        public bool Contains(TDelegate listener) => _listeners.Contains(listener) || _once.Contains(listener);

        // flushScheduled drops the one-time listeners, flushImmediate the persistent ones.
        public void RemoveAll(bool flushScheduled = true, bool flushImmediate = true)
        {
            if (flushScheduled) _once.Clear();
            if (flushImmediate) _listeners.Clear();
        }

        // keepList clears the lists in place rather than dropping them.
        public void RemoveAll(bool keepList)
        {
            if (keepList) { _listeners.Clear(); _once.Clear(); }
            else { _listeners = new List<TDelegate>(); _once = new List<TDelegate>(); }
        }

        static bool Add(List<TDelegate> list, TDelegate listener, bool allowDuplicates)
        {
            if (listener == null || (!allowDuplicates && list.Contains(listener))) return false;
            list.Add(listener);
            return true;
        }

        // The listeners to call for one dispatch, persistent first; one-time listeners are removed before they run.
        protected TDelegate[] TakeDispatchList()
        {
            if (_once.Count == 0) return _listeners.Count == 0 ? Array.Empty<TDelegate>() : _listeners.ToArray();
            var all = new TDelegate[_listeners.Count + _once.Count];
            _listeners.CopyTo(all, 0);
            _once.CopyTo(all, _listeners.Count);
            _once.Clear();
            return all;
        }
    }

    public class Relay : RelayBase<Action>
    {
        public void Dispatch() { foreach (var l in TakeDispatchList()) l(); }
    }

    public class Relay<T> : RelayBase<Action<T>>
    {
        public void Dispatch(T a) { foreach (var l in TakeDispatchList()) l(a); }
    }

    public class Relay<T, U> : RelayBase<Action<T, U>>
    {
        public void Dispatch(T a, U b) { foreach (var l in TakeDispatchList()) l(a, b); }
    }

    public class Relay<T, U, V> : RelayBase<Action<T, U, V>>
    {
        public void Dispatch(T a, U b, V c) { foreach (var l in TakeDispatchList()) l(a, b, c); }
    }
}
