/*
 * Keeps the data an item view was last loaded with; Reload passes it to Load again so overrides
 * can redraw it.
 */
using UnityEngine;

public class UILoadableItem<T> : MonoBehaviour where T : class
{
    public T Data
    {
        get
        {
            return this.data;
        }
    }
    private T data;

    public virtual void Load(T data)
    {
        this.data = data;
    }

    public virtual void Reload()
    {
        this.Load(this.data);
    }
}
