/*
 * Base for pooled objects holding one data object; UnsetData clears it to null, which
 * BetterScrollRect calls through IBaseData on views it returns to its pool.
 */
using UnityEngine;

public abstract class BetterScrollRectDrop<T> : MonoBehaviour, IBaseData, IData<T> where T : class, new()
{
    private T data;
    public T Data
    {
        get
        {
            return data;
        }
    }

    public virtual void SetData(T data)
    {
        this.data = data;
    }
    
    public virtual void UnsetData()
    {
        data = null;
    }

    public bool CompareData(T data)
    {
        return object.Equals(Data, data);
    }
}
