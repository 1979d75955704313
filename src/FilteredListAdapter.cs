/*
 * List adapter that keeps items added through Add or AddRange in an unfiltered copy and exposes
 * only those passing a predicate as its data. UpdateFilter rebuilds the visible list from the copy
 * in its order and raises a data change, which re-sorts it if a comparison is set. Only Add,
 * AddRange, Remove by item and Clear also change the unfiltered copy.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FilteredListAdapter<T> : ListAdapter<T> where T : class, new() {
    public delegate bool FilterDelegate(T item);

    private List<T> rawData;
    private FilterDelegate filter = item => true;

	/// <summary>
	/// Base holds the caller's list as data until UpdateFilter replaces it; rawData is a separate
	/// copy.
	/// </summary>
	public FilteredListAdapter(Transform container, List<T> data) : base(container, data) {
        rawData = data.ToList();
	}

    public void SetFilter(FilterDelegate filter)
    {
        this.filter = filter;
        if (this.filter == null) {
            this.filter = item => true;
        }
        UpdateFilter();
    }

    public void UpdateFilter()
    {
        data = rawData.Where(i => filter(i)).ToList();
        CallDataChanged();
    }

    public virtual T GetRaw(System.Func<T, bool> predicate)
    {
        return rawData.FirstOrDefault(predicate);
    }

    public override void Clear()
    {
        rawData.Clear();
        base.Clear();
    }

    public override void Add(T item)
    {
        rawData.Insert(rawData.Count, item);
        if (filter(item)) {
            base.Add(item);
        }
    }

    public override void AddRange(IEnumerable<T> items)
    {
        rawData.AddRange(items);

        IEnumerable<T> allowedData = items.Where(i => filter(i));
        if (allowedData.Count() > 0) {
            base.AddRange(allowedData);
        }
    }

    public override void Remove(T item)
    {
        if (rawData.Contains(item)) {
            rawData.RemoveAt(rawData.IndexOf(item));
            base.Remove(item);
        }
    }
}
