/*
 * A generic stack-based pool: Take pops the most recently returned item or, when the stack is
 * empty, builds a new one with the supplied generator. Return pushes without checking for
 * duplicates, and Count reports only the items waiting in the stack.
 */
using System;
using System.Collections.Generic;

namespace ProjectStar
{
    public class Pool<T>
    {
        private readonly Func<T> objectGenerator;
        private readonly Stack<T> objects = new Stack<T>();

        public Pool(Func<T> objectGenerator)
        {
            this.objectGenerator = objectGenerator;
        }

        public T Take()
        {
            if (objects.Count > 0)
            {
                return objects.Pop();
            }

            return objectGenerator.Invoke();
        }

        public void Return(T item)
        {
            objects.Push(item);
        }

        public int Count
        {
            get
            {
                return objects.Count;
            }
        }
    }
}
