/*
 * Base of the game's loaders and managers: a MonoBehaviour that is first initialized and then
 * loaded. Subclasses call InitCompleted and LoadCompleted when each stage is done, which sets the
 * flags and raises the events of ILoader.
 */
using UnityEngine;

public abstract class Loader : MonoBehaviour, ILoader {
	public event LoaderHandler OnInitCompleted;
	public event LoaderErrorHandler OnInitError;

	public event LoaderHandler OnLoadCompleted;
	public event LoaderProgressHandler OnLoadProgress;
	public event LoaderErrorHandler OnLoadError;

	[SerializeField]
	private float loadWeight = 1f;

	private float loadProgress;
	private bool initialized;
	private bool loaded;

	public float LoadProgress {
		get { return loadProgress; }
	}

	public float LoadWeight {
		get { return loadWeight; }
	}

	public bool Initialized {
		get { return initialized; }
	}

	public bool Loaded {
		get { return loaded; }
		protected set { loaded = value; }
	}

	protected virtual void Awake() {
	}

	public abstract void Init();

	/// <summary>
	/// Starts loading from nothing; overrides call it first and end with LoadCompleted.
	/// </summary>
	public virtual void Load() {
		loaded = false;
		loadProgress = 0f;
	}

	protected void InitCompleted() {
		initialized = true;
		if (OnInitCompleted != null) OnInitCompleted(this);
	}

	protected void LoadCompleted() {
		loaded = true;
		loadProgress = 1f;
		if (OnLoadProgress != null) OnLoadProgress(this, loadProgress);
		if (OnLoadCompleted != null) OnLoadCompleted(this);
	}

	protected void LoadError(string error) {
		Debug.LogErrorFormat(this, "[{0}] {1}", GetType().Name, error);
		if (OnLoadError != null) OnLoadError(this, error);
	}

	/// <summary>
	/// The loader of type T in the scene, or null when there is none.
	/// </summary>
	public static T GetInstance<T>() where T : Loader {
		return FindObjectOfType<T>();
	}
}
