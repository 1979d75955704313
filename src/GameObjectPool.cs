/*
 * Pools GameObject copies of an original under a parent, wrapping the caller's callbacks so each
 * item is deactivated, reparented and optionally reset on return, and activated when taken. Items
 * are built by GenericPool.MakeNew, which runs Instantiated (reparent, then Instantiator) and then
 * the wrapped Disabler, so fresh items start inactive.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class GameObjectPool : GenericPool<GameObject>
{
    protected GameObject                parent;
    protected bool                      resetTransform;
    protected bool                      hideInHierarchy;

    public GameObjectPool (Transform parent, GameObject original, bool resetTransform, int initialSize, Action<GameObject> Instantiator = null, Action<GameObject> Disabler = null, Action<GameObject> Activator = null, Action<GameObject> Recycler = null, bool hideInHierarchy = false) : this(parent.gameObject, original, resetTransform, initialSize, Instantiator, Disabler, Activator, Recycler, hideInHierarchy)
    {
    }

    public GameObjectPool (GameObject parent, GameObject original, bool resetTransform, int initialSize, Action<GameObject> Instantiator = null, Action<GameObject> Disabler = null, Action<GameObject> Activator = null, Action<GameObject> Recycler = null, bool hideInHierarchy = false)
    {
        pool                = new HashSet<GameObject>();
        this.parent         = parent;
        this.original       = original;
        this.resetTransform = resetTransform;
        this.Instantiator   = Instantiator;
        this.Recycler       = Recycler;
        // The built-in step runs before the caller's callback, so a Disabler sees the object
        // already inactive and reparented, and an Activator sees it already active.
        this.Disabler       = (go) => { Disable (go); if(Disabler != null) Disabler(go);  };
        this.Activator      = (go) => { Activate (go);  if(Activator != null) Activator(go);  };
        this.hideInHierarchy   = hideInHierarchy;

        // These items honour hideInHierarchy because the field is set above and the lambdas read
        // it when they are called.
        for (int i = 0; i < initialSize; i++)
            pool.Add (MakeNew());
    }

    protected override void Instantiated (GameObject go)
    {
        base.Instantiated(go);
        
        if(original != null)
            Reset (go);
        
        if(Instantiator != null)
            Instantiator(go);            
    }
    
    void Disable (GameObject go)
    {
        go.SetActive (false);
        Reset (go);

        if(hideInHierarchy)
            go.hideFlags = HideFlags.HideInHierarchy;
    }
    
    void Activate (GameObject go)
    {
        if(hideInHierarchy)
            go.hideFlags = HideFlags.None;

        go.SetActive (true);
    }
    
    void Reset (GameObject go)
    {
        if(parent != null)
        {
            // maintaining scale when setting to the same transform
            if(go.transform is RectTransform)
            {
                go.transform.SetParent (parent.transform, false);
            }
            else
            {
                go.transform.parent = parent.transform;
            }

            go.SetLayerRecursively (parent.layer);
        }

        if(resetTransform)
            go.transform.Reset();
    }
}
