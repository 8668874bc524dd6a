/*
 * Pools objects whose type implements IGenericPoolable and has a parameterless constructor,
 * keeping idle instances on a stack. Get reuses the most recently returned instance or creates a
 * new one, calling PoolInit either way, and Return calls PoolCleanup before storing. The
 * non-generic base lets pools of different element types share one dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class GenericPool {}

[Serializable]
public class GenericPool<T> : GenericPool where T : IGenericPoolable, new()
{
    private Stack<T> objs;
    
    public GenericPool() : this(0)
    {

    }

    public GenericPool(int prewarm)
    {
        this.objs = new Stack<T>(prewarm);
        for (int i = 0; i < prewarm; i++)
        {
            this.objs.Push(new T());
        }
    }

    public T Get()
    {           
        if (this.objs.Count > 0)
        {
            var obj = this.objs.Pop();
            obj.PoolInit();
            return obj;
        }
        var t = new T();
        t.PoolInit();
        return t;
    }

    public void Return(T obj)
    {
        // A null object is ignored rather than stored.
        if (obj == null)
        {
            return;
        }
        
        obj.PoolCleanup();       
        this.objs.Push(obj);
    }
}
