/*
 * Adapter over a List<T> whose views are the active children of a container, matched to data by
 * position. Each insert and each data-changed notification re-sorts the list when a comparison is
 * set, so indexes follow sorted order after every change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class ListAdapter<T> : BaseAdapter where T : class, new() {
	protected Transform container;
	protected List<T> data;

    public ListAdapter(Transform container, List<T> data) {
		this.container = container;
		this.data = data;
	}

	public override int DataCount
	{
		get { return data.Count; }
	}

    public override int ChildCount 
    {
        // Counts only active children; GetView indexes the same filtered sequence, so index i is
        // the i-th active child.
        get { return container.GetChildren().Where(t => t.gameObject.activeSelf).Count(); }
    }

    public override GameObject GetView(int index) 
    {
        return container.GetChildren().Where(t => t.gameObject.activeSelf).ToArray()[index].gameObject;
    }

    public override void SetView(int index, GameObject item) 
    {
        // Clears previous data before binding the item at the same index in the list.
        IData<T> itemData = item.GetInterface<IData<T>>();
        itemData.UnsetData();
        itemData.SetData(Get(index));
    }

    public virtual void UpdateItem(T item)
    {
        // Rebinds only the first child whose data equals the item by object.Equals; inactive
        // children are checked too.
        foreach (Transform child in container.GetChildren())
		{
            IData<T> containerData = child.GetInterface<IData<T>>();
			if (containerData.CompareData(item))
			{
                containerData.UnsetData();
				containerData.SetData(item);
				break;
			}
		}
    }

	public virtual void Clear()
	{
		data.Clear();
		CallDataChanged();
	}

	public virtual T Get(int position)
	{
		return data[position];
	}

    public override U Get<U>(int index)
    {
        // Returns null when the stored item is not a U.
        return data[index] as U;
    }

    public virtual T Get(Func<T, bool> predicate)
    {
        return data.FirstOrDefault(predicate);
    }

	public virtual void Add(T item)
	{
		// Appends at the end; with a comparison set, the sort then decides its final position.
		Insert(data.Count, item);
	}

	public virtual void AddRange(IEnumerable<T> items)
	{
		data.AddRange(items);
        if (sortComparison != null) {
            data.Sort(sortComparison);
        }
        CallItemAdded();
		CallDataChanged();
	}

    public void Insert(int index, T item)
    {
        data.Insert(index, item);
        // With a comparison set, the list is sorted here and again inside CallDataChanged.
        if (sortComparison != null) {
            data.Sort(sortComparison);
        }
        
        CallItemAdded();
        CallDataChanged();
    }

	public virtual void Remove(T item)
	{
		if (data.Contains(item))
		{
			// Removes the first occurrence only.
			Remove(data.IndexOf(item));
		}
	}

	public void Remove(int index)
	{
		data.RemoveAt(index);
        CallItemRemoved();
        CallDataChanged();
	}

    private Comparison<T> sortComparison;

    public void SetSortComparison(Comparison<T> comparison)
    {
        sortComparison = comparison;
        CallDataChanged();
    }

    protected override void CallDataChanged()
    {
        if (sortComparison != null) {
            data.Sort(sortComparison);
        }
        base.CallDataChanged();
    }
}
