/*
 * Back-end contract behind the controller: Load with a location type, initialization and
 * completion events, a settable link to the controller, and coroutine start and stop methods with
 * MonoBehaviour signatures.
 */
using System;
using System.Collections;
using UnityEngine;

public interface IVideoLoaderImpl : IDisposable, IVideoLoader {
    event Action<IVideoLoaderImpl> OnInitialized;
    event Action<IVideoLoaderImpl> OnCompleted;

    VideoLoaderController Controller {
        get;
        set;
    }
    void Load(VideoData.LocationType location, VideoData data);
    Coroutine StartCoroutine(string methodName, object value);
    Coroutine StartCoroutine(string methodName);
    Coroutine StartCoroutine(IEnumerator routine);
    void StopCoroutine(string methodName);
    void StopCoroutine(Coroutine routine);
}
