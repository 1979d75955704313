/*
 * Base for components that hand out pooled prefab items of type T, either parented under a
 * transform or only placed at its position, and that dispose of all items in use at once.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(PooleableBehaviour))]
public class PrefabEmitter<T> : MonoBehaviour, IDisposable where T : MonoBehaviour, IDisposable
{
    private PooleableBehaviour pool;

    protected PooleableBehaviour Pool
    {
        get { return pool; }
    }

    private void Awake()
    {
        pool = GetComponent<PooleableBehaviour>();
    }

    protected T Get(Transform parent, bool setChild)
    {
        T item = pool.Get<T>();

        if(setChild)
        {
            item.transform.SetParent(parent, false);
        }

        item.transform.Reset();

        if(!setChild)
        {
            item.transform.position = parent.position;
        }

        return item;
    }

    public void Dispose()
    {
        // The used items are copied to an array first, since disposing an item may change the
        // pool's used set while it is being enumerated.
        T[] items = pool.GetUsedItems<T>().ToArray();

        foreach(T item in items)
        {
            item.Dispose();
        }

        pool.Clear();
    }
}
