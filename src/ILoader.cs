/// <summary>
/// Contract for an object that first initializes and then loads, reporting completion, progress and
/// error strings through events, with float progress and weight values and flags for each finished
/// stage.
/// </summary>
public interface ILoader {
    event LoaderHandler OnInitCompleted;
    event LoaderErrorHandler OnInitError;

    event LoaderHandler OnLoadCompleted;
    event LoaderProgressHandler OnLoadProgress;
    event LoaderErrorHandler OnLoadError;

    float LoadProgress { get; }
    float LoadWeight { get; }

    bool Initialized { get; }
    bool Loaded { get; }

    void Init();
    void Load();
}
public delegate void LoaderHandler(ILoader sender);
public delegate void LoaderProgressHandler(ILoader sender, float progress);
public delegate void LoaderErrorHandler(ILoader sender, string error);
