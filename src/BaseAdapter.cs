/*
 * Abstract adapter that links an indexed data set to views: subclasses report counts, return the
 * view GameObject at an index and bind data into it. This class raises add, remove and change
 * events whose handlers receive only the adapter, so listeners must re-read counts and data
 * themselves.
 */
using UnityEngine;

public abstract class BaseAdapter  {
    public delegate void DataStateHandler(BaseAdapter adapter);
    public delegate void DataItemStateHandler(BaseAdapter adapter);

    public event DataItemStateHandler OnItemAdded;
    public event DataItemStateHandler OnItemRemoved;
    public event DataStateHandler OnDataChanged;

	public abstract int DataCount { get; }
    public abstract int ChildCount { get; }

    public abstract GameObject GetView(int index);
    /// <summary>
    /// Binds the view and the data that share the same index.
    /// </summary>
    public void SetView(int index) {
        SetView(index, GetView(index));
    }
    public abstract void SetView(int index, GameObject item);
    public abstract T Get<T>(int index) where T : class;

    protected virtual void CallItemAdded()
    {
        if (OnItemAdded != null) {
            OnItemAdded(this);
        }
    }

    protected virtual void CallItemRemoved()
    {
        if (OnItemRemoved != null) {
            OnItemRemoved(this);
        }
    }

    protected virtual void CallDataChanged()
    {
        if (OnDataChanged != null) {
            OnDataChanged(this);
        }
    }
}
