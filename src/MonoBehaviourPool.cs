/*
 * Pools MonoBehaviours whose idle state is enabled = false. Activator re-enables them, and
 * Disabler cancels pending Invoke calls and stops coroutines before disabling, so nothing from a
 * previous use keeps running while the item is idle.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class MonoBehaviourPool<T> : ComponentPool<T> where T: MonoBehaviour
{
    public MonoBehaviourPool (GameObject attachedObject, int initialSize, Func<T> Constructor = null, Action<T> Recycler = null)
    {
        pool                = new HashSet<T>();
        this.attachedObject = attachedObject;
        this.Constructor    = Constructor;
        this.Recycler       = Recycler;
        Disabler            = Disable;
        Activator           = Activate;

        for (int i = 0; i < initialSize; i++)
        {
            T mb = MakeNew ();
            // ComponentPool.MakeNew runs no Disabler, so initial items are disabled here.
            mb.enabled = false;
            pool.Add (mb);
        }
    }
    
    void Activate (T behaviour)
    {
        behaviour.enabled = true;
    }
    
    void Disable (T behaviour)
    {
        behaviour.CancelInvoke();
        behaviour.StopAllCoroutines();
        behaviour.enabled = false;
    }
}
