/*
 * Pools components of type T, creating each with the given Constructor or, without one, by adding
 * a new T to attachedObject, and pre-fills initialSize items.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class ComponentPool<T> : GenericPool<T> where T: Component
{
    protected GameObject attachedObject;   

    public ComponentPool (GameObject attachedObject, int initialSize, Func<T> Constructor = null, Action<T> Recycler = null)
    {
        pool                = new HashSet<T>();
        this.attachedObject = attachedObject;
        this.Constructor    = Constructor;
        this.Recycler       = Recycler;

        for(int i = 0; i < initialSize; i++)
            pool.Add (MakeNew());
    }

    /// <summary>
    /// Lets subclasses such as MonoBehaviourPool set the fields and fill the pool themselves.
    /// </summary>
    protected ComponentPool ()
    {

    }

    protected override T MakeNew ()
    {
        T item;

        if(Constructor != null)
            item = Constructor();
        else
            item = attachedObject.AddComponent<T>();

        return item;
    }

    
}
