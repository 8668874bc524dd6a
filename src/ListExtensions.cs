using System;
using System.Collections.Generic;

public static class ListExtensions
{
    /// <summary>
    /// Calls action with each item and its index, going over a copy of the list, so the action
    /// may add to or remove from the list itself.
    /// </summary>
    public static void IterateWithBuffer<T>(this List<T> list, Action<T, int> action)
    {
        var buffer = list.ToArray();
        for (int i = 0; i < buffer.Length; i++)
        {
            action(buffer[i], i);
        }
    }
}
