/*
 * Pool behaviour that fills itself from a data sequence, giving each element its own pooled item.
 */
using System.Collections.Generic;
using UnityEngine;

public class PooleableDataBehaviour : PooleableBehaviour
{
    public delegate void LoadHandler(PooleableBehaviour sender, GameObject go);

    public event LoadHandler OnItemLoaded;

    public void Load<T, U>(IEnumerable<U> data) where T : Component, IData<U> where U : class, new()
    {
        // Returns every item in use first, so only the new data's items remain.
        Clear();

        foreach (U newData in data)
        {
            T item = Get<T>();
            item.SetData(newData);

            if (OnItemLoaded != null) {
                OnItemLoaded(this, item.gameObject);
            }
        }
    }

    protected override void ItemDisable(GameObject go)
    {
        IBaseData data = go.GetInterface<IBaseData>();
        // Data is unset only after initialization, then the base hook runs.
        if (data != null && Initialized)
        {
            data.UnsetData();
        }

        base.ItemDisable(go);
    }
}
