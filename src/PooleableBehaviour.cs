/*
 * Pool behaviour that clones a prefab into the container, forwarding the pool's callbacks to the
 * base ItemDisable and ItemActivate hooks and exposing public get, return and list wrappers.
 */
using System.Collections.Generic;
using UnityEngine;

public class PooleableBehaviour : PooleableBaseBehaviour
{
    /// <summary>El prefab para instanciar los items</summary>
    [SerializeField]
    private GameObject prefab;

    public GameObject Prefab 
    {
        get { return prefab; }
        set { prefab = value; }
    }

    protected override void InitializePool() {
        // Runs from Awake, so prefab and initialSize must be set before then.
        Pool = new GameObjectPool(Container, prefab, true, initialSize, null, go => ItemDisable(go), go => ItemActivate(go), null, false);
    }

    public virtual List<T> GetUsedItems<T>() where T : Component {
        return DoGetUsedItems<T>();
    }

    /// <summary>Devuelve un elemento del pool</summary>
    public virtual T Get<T>() where T : Component
    {
        return DoGet<T>();
    }

    public virtual void Return<T>(T item) where T : Component
    {
        DoReturn(item.gameObject);
    }
}
