using System;
using System.Collections.Generic;

namespace Gardaro
{
    /// <summary>
    /// A stat value, held within the bounds it was given when a pool handed it out.
    /// </summary>
    public abstract class Stat<T> where T : IComparable<T>
    {
        public T Value { get; private set; }

        internal void Set(T value, T min, T max)
        {
            Value = value.CompareTo(min) < 0 ? min : value.CompareTo(max) > 0 ? max : value;
        }
    }

    public class IntStat : Stat<int> { }

    public class FloatStat : Stat<float> { }

    /// <summary>
    /// Reuses stat objects: Get hands out a returned one (or a new one) set to the given values.
    /// </summary>
    public abstract class StatPool<TStat, T> where TStat : Stat<T>, new() where T : IComparable<T>
    {
        private readonly Stack<TStat> free = new Stack<TStat>();

        public TStat Get(T value, T min, T max)
        {
            var stat = free.Count > 0 ? free.Pop() : new TStat();
            stat.Set(value, min, max);
            return stat;
        }

        /// <summary>
        /// A stat returned twice is kept once, so it is never handed to two owners.
        /// </summary>
        public void Return(TStat stat)
        {
            if (stat != null && !free.Contains(stat))
            {
                free.Push(stat);
            }
        }
    }

    public class IntStatPool : StatPool<IntStat, int>
    {
        public static readonly IntStatPool DefaultPool = new IntStatPool();
    }

    public class FloatStatPool : StatPool<FloatStat, float>
    {
        public static readonly FloatStatPool DefaultPool = new FloatStatPool();
    }
}
