/*
 * Holds one GenericPool per element type on an addressable singleton asset, creating an empty pool
 * the first time a type is requested. CreatePool overwrites any existing pool for that type with a
 * prewarmed one, so objects held by the old pool are no longer reachable through the handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GenericPoolHandler : AddressableSingletonScriptableObject<GenericPoolHandler>
{
    private Dictionary<Type, GenericPool> pools = new Dictionary<Type, GenericPool>();

    public GenericPool<T> CreatePool<T>(int prewarm) where T : IGenericPoolable, new()
    {
        var type = typeof(T);        
        var pool = new GenericPool<T>(prewarm);
        this.pools[type] = pool;
        return pool;
    }

    public GenericPool<T> GetPool<T>() where T : IGenericPoolable, new()
    {
        var type = typeof(T);
        if (this.pools.TryGetValue(type, out GenericPool val))
        {            
            // The cast succeeds because entries are keyed by typeof(T) and only GenericPool<T>
            // instances are stored under that key.
            return val as GenericPool<T>;    
        }
        var newPool = new GenericPool<T>();
        
        this.pools[type] = newPool;
        
        return newPool;
    }

    public T GetObjFromPool<T>() where T : IGenericPoolable, new()
    {
        return this.GetPool<T>().Get();
    }

    public void ReturnObjToPool<T>(T obj) where T : IGenericPoolable, new()
    {
        this.GetPool<T>().Return(obj);        
    }
}
