/*
 * Base for components that hand out GameObjects from a pool and track which ones are in use. Awake
 * defaults the container to this transform, has the subclass build the pool, returns any used
 * items, then marks the behaviour initialized and raises OnInitialized. Subclasses get items
 * through DoGet and give them back through DoReturn, which keep usedItems in step with the pool,
 * while the pool calls ItemActivate and ItemDisable to notify items and listeners.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class PooleableBaseBehaviour : MonoBehaviour
{
    public delegate void ItemHandler(PooleableBaseBehaviour sender, GameObject go);
    public delegate void InitHandler(PooleableBaseBehaviour sender);

    /// <summary>Instanciado cada vez que se devuelve un elemento del pool</summary>
	public event ItemHandler OnItemRetrieved;
    /// <summary>Instanciado cada vez que se devuelve un elemento al pool</summary>
    public event ItemHandler OnItemReturned;
	/// <summary>Instanciado cada vez que el pool esta inicializado</summary>
	public event InitHandler OnInitialized;

    /// <summary>El pool de este objeto</summary>
	private IPool<GameObject> pool;
    /// <summary>El tamaño inicial del pool</summary>
    [SerializeField]
    protected int initialSize;
    /// <summary>El contenedor del pool</summary>
    [SerializeField]
    private Transform container;
    /// <summary>Los items actualmente en uso</summary>
    private List<GameObject> usedItems = new List<GameObject>();
    private bool initialized;

    protected IPool<GameObject> Pool {
        get { return pool; }
        set { pool = value; }
    }

    public int InitialSize {
        get { return initialSize; }
        set { initialSize = value; }
    }

    public Transform Container {
        get { return container; }
        set { container = value; }
    }

    public int UsedItemCount 
    {
        get { return usedItems.Count; }
    }

    public bool Initialized {
        get { return initialized; }
    }

    protected virtual void Awake()
    {
        if (!container) {
            container = transform;
        }
        // The pool must exist before Clear, which returns items through it.
        InitializePool();
        Clear();
        // Set after InitializePool and Clear, so ItemDisable calls made during them notify items
        // with OnInitialized rather than OnReturned.
        initialized = true;
        if (OnInitialized != null) {
            OnInitialized(this);
        }
    }
    /// <summary>Inicializa el pool de este objeto</summary>
    protected abstract void InitializePool();

    // Métodos invocados por el pool
    protected void ItemActivate(GameObject go) 
    {
        IPooleableItem item = go.GetInterface<IPooleableItem>();
        if (item != null) {
            item.OnRetrieved();
        }
        if (OnItemRetrieved != null) {
            OnItemRetrieved(this, go);
        }
    }

    protected virtual void ItemDisable(GameObject go) 
    {
        IPooleableItem item = go.GetInterface<IPooleableItem>();
        if (item != null) {
            if (initialized) {
                item.OnReturned();
            }
            else {
                item.OnInitialized();
            }
        }
        if (OnItemReturned != null) {
            OnItemReturned(this, go);
        }
    }


    // Métodos auxiliares
    protected List<T> DoGetUsedItems<T>() where T : Component
    {
        // GetComponent yields null for any used object lacking a T.
        return usedItems.Select(i => i.GetComponent<T>()).ToList();
    }

    protected T DoGet<T>() where T : Component
    {
        T item = pool.Get().GetComponent<T>();
        // Tracks the GameObject so Clear can later return it.
        usedItems.Add(item.gameObject);
        return item;
    }

    protected void DoReturn(GameObject go)
    {
        pool.Return(go);
        usedItems.Remove(go);
    }

    public virtual void Clear()
    {
        while (usedItems.Count > 0)
        {
            // Each pass removes one entry, so the loop ends once every used item has been
            // returned.
            GameObject go = usedItems.FirstOrDefault();
            usedItems.Remove(go);
            pool.Return(go);
        }
    }
}
