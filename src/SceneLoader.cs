/*
 * Wraps SceneManager loads and unloads, by build index or by name, and raises started, progress
 * and completed events around them. Each public call first records the target index or name, then
 * raises its started event, then hands off to SceneManager. Async loads poll their AsyncOperation
 * once per frame to report progress and then raise completion, unless the sceneLoaded handler has.
 * The sceneLoaded subscription made in Awake, dropped in OnDestroy, clears the recorded target
 * and raises completion for any scene that finishes loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public delegate void InitEventHandler(SceneLoader sender);
    public delegate void ProgressEventHandler(SceneLoader sender, float progress);
    public delegate void CompleteEventHandler(SceneLoader sender);

    public event InitEventHandler OnLevelLoadStarted;
    public event InitEventHandler OnLevelUnloadStarted;
    public event ProgressEventHandler OnLevelLoadProgress;
    public event CompleteEventHandler OnLevelLoadCompleted;

    private string currentLoadingLevelName;
    /// <summary>
    /// -1 means no index is recorded, so progress falls back to the recorded name.
    /// </summary>
    private int currentLoadingLevelIndex = -1;
    private UnityAction<UnityEngine.SceneManagement.Scene, LoadSceneMode> sceneLoaded;

    private float progress {
        get {
            if (currentLoadingLevelIndex >= 0) {
                return Application.GetStreamProgressForLevel(currentLoadingLevelIndex);
            } else {
                return Application.GetStreamProgressForLevel(currentLoadingLevelName);
            }
        }
    }

    private void Awake() {
        // The handler fires for every scene loaded while subscribed, including loads not started
        // through this component.
        SceneManager.sceneLoaded += sceneLoaded = (UnityEngine.SceneManagement.Scene scene, LoadSceneMode mode) => {
            currentLoadingLevelIndex = -1;
            currentLoadingLevelName = string.Empty;
            CallLoadLevelCompleted();
        };
    }

    private void OnDestroy() {
        SceneManager.sceneLoaded -= sceneLoaded;
    }

    public void LoadLevel(int index, LoadSceneMode mode) {
        currentLoadingLevelIndex = index;
        CallLoadLevelStarted();
        SceneManager.LoadScene(currentLoadingLevelIndex, mode);
    }

    public void LoadLevel(string name, LoadSceneMode mode) {
        currentLoadingLevelName = name;
        CallLoadLevelStarted();
        SceneManager.LoadScene(currentLoadingLevelName, mode);
    }

    public void LoadLevelAsync(int index, LoadSceneMode mode) {
        currentLoadingLevelIndex = index;
        CallLoadLevelStarted();
        var async = SceneManager.LoadSceneAsync(currentLoadingLevelIndex, mode);
        StartCoroutine(CheckLoad(async));
    }

    public void LoadLevelAsync(string name, LoadSceneMode mode) {
        currentLoadingLevelName = name;
        CallLoadLevelStarted();
        var async = SceneManager.LoadSceneAsync(currentLoadingLevelName, mode);
        StartCoroutine(CheckLoad(async));
    }

    private IEnumerator CheckLoad(AsyncOperation op) {
        // Listeners get one progress report per frame, taken from AsyncOperation.progress, until
        // isDone turns true, then completion unless the sceneLoaded handler already raised it.
        while (!op.isDone) {
            CallLoadLevelProgress(op.progress);
            yield return null;
        }

        if (currentLoadingLevelIndex != -1 || !string.IsNullOrEmpty(currentLoadingLevelName))
            CallLoadLevelCompleted();
    }

    public void UnloadLevel(int index) {
        currentLoadingLevelIndex = index;
        CallUnloadLevelStarted();
        SceneManager.UnloadScene(currentLoadingLevelIndex);
        // The recorded index is cleared right after the unload call, so later progress reads use
        // the name.
        currentLoadingLevelIndex = -1;
    }

    public void UnloadLevel(string name) {
        currentLoadingLevelName = name;
        CallUnloadLevelStarted();
        SceneManager.UnloadScene(currentLoadingLevelName);
        currentLoadingLevelName = string.Empty;
    }

    private void CallLoadLevelStarted() {
        // Each Call helper checks for listeners before invoking, because invoking an event with
        // none attached would throw.
        if (OnLevelLoadStarted != null) {
            OnLevelLoadStarted(this);
        }
    }

    private void CallUnloadLevelStarted() {
        if (OnLevelUnloadStarted != null) {
            OnLevelUnloadStarted(this);
        }
    }

    private void CallLoadLevelProgress(float progress) {
        if (OnLevelLoadProgress != null) {
            OnLevelLoadProgress(this, progress);
        }
    }

    private void CallLoadLevelCompleted() {
        if (OnLevelLoadCompleted != null) {
            OnLevelLoadCompleted(this);
        }
    }
}
