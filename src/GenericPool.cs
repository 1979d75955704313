/*
 * Holds idle items in a HashSet and implements IPool<T>. Get takes any idle item or makes a new
 * one, then runs Activator; Return runs Recycler, then Disabler, then stores the item. New items
 * come from Instantiate on original or, failing that, from Constructor. They fire OnInstantiated
 * through the overridable Instantiated and pass through Disabler before first use.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

public class GenericPool<T> : UnityEngine.Object, IPool<T>  where T: UnityEngine.Object
{
    public delegate void            EventHandler (GenericPool<T> sender, T obj);
    public event EventHandler       OnInstantiated;
    
    protected HashSet<T>            pool;
    protected T                     original;
    protected Action<T>             Instantiator;
    protected Func<T>               Constructor;
    protected Action<T>             Recycler;
    protected Action<T>             Disabler;
    protected Action<T>             Activator;

    public GenericPool (T original, int initialSize, Action<T> Recycler, Action<T> Disabler, Action<T> Activator)
    {
        pool            = new HashSet<T>();
        this.original   = original;
        this.Recycler   = Recycler;
        this.Disabler   = Disabler;
        this.Activator  = Activator;
        
        for (int i = 0; i < initialSize; i++)
            pool.Add (MakeNew());
    }

    public GenericPool (Func<T> Constructor, int initialSize, Action<T> Recycler, Action<T> Disabler, Action<T> Activator)
    {
        pool                = new HashSet<T>();
        this.Constructor    = Constructor;
        this.Recycler       = Recycler;
        this.Disabler       = Disabler;
        this.Activator      = Activator;

        for (int i = 0; i < initialSize; i++)
            pool.Add (MakeNew());
    }

    protected GenericPool ()
    {

    }

    #region IPool implementation

    /// <summary>
    /// These are explicit interface members, reachable only through an IPool&lt;T&gt; reference.
    /// </summary>
    T IPool<T>.Get ()
    {
        T item;

        if (Count == 0) 
        {
            item = MakeNew ();
        } 
        else 
        {
            // HashSet order is unspecified, so which idle item is handed out is arbitrary.
            item = pool.First ();
            pool.Remove (item);
        }
        
        if (Activator != null)
            Activator (item);
        
        return item;
    }
    
    void IPool<T>.Return (T objectToPool)
    {     
        if (Recycler != null)
            Recycler (objectToPool);   
        
        if (Disabler != null)
            Disabler (objectToPool);
        
        // Because pool is a set, returning an item that is already idle leaves a single entry,
        // though the callbacks run again.
        pool.Add (objectToPool);
    }
    
    void IPool<T>.Return (List<T> objectsToPool)
    {
        objectsToPool.ForEach ((T objectToPool) => 
        {
            if (Recycler != null)
                Recycler (objectToPool);  
            
            if (Disabler != null)
                Disabler (objectToPool);

            pool.Add (objectToPool);
        });
    }
    
    /// <summary>
    /// The array needs room for Count items; HashSet.CopyTo throws otherwise.
    /// </summary>
    void IPool<T>.CopyTo (T[] array)
    {
        pool.CopyTo (array);
    }
    
    public int Count
    {
        get
        {
            return pool.Count;
        }
    }
    #endregion
    
    protected virtual T MakeNew ()
    {
        T item;
        
        // original takes precedence over Constructor when both are set; with neither, a message is
        // logged and null is returned.
        if (original != null) 
        {
            item = GameObject.Instantiate (original);
            Instantiated (item);
            if (Disabler != null)
                Disabler (item);
        }
        else if(Constructor != null)
        {
            item = Constructor();
            Instantiated (item);
            if (Disabler != null)
                Disabler (item);
        }
        else
        {
            item = null;
                Debug.Log("couldn't create object for pool because there was no original to copy and no constructor provided.");
        }

        return item;
    }
    
    /// <summary>
    /// GameObjectPool overrides this and calls base first, so the event still fires before its own
    /// setup.
    /// </summary>
    protected virtual void Instantiated (T copy)
    {
        CallInstantiated (copy);
    }
    
    protected void CallInstantiated (T go)
    {
        if (OnInstantiated != null)
            OnInstantiated(this, go);
    }
}
