/*
 * Pools hidden GameObjects that each carry an AudioSource set to the serialized clip, handing them
 * out through the base behaviour's pool. Get takes a source, may start playback, and may register
 * a coroutine in waits keyed by that source; Return cancels any such coroutine, stops playback and
 * gives the object back.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;

public class AudioClipPool : PooleableBaseBehaviour
{
    [SerializeField]
    AudioClip audioClip;

    /// <summary>
    /// Maps each source with a pending auto-return to its coroutine, so an early Return can cancel
    /// it.
    /// </summary>
    Dictionary<AudioSource, Coroutine> waits = new Dictionary<AudioSource, Coroutine>();

    protected override void InitializePool ()
    {
        // This template is the original that GameObjectPool copies; with resetTransform true, each
        // copy is reparented and reset.
        GameObject go = new GameObject();
        go.name = "AudioClip";
        go.hideFlags = HideFlags.HideInHierarchy;

        AudioSource audioSource = go.AddComponent<AudioSource>();
        audioSource.clip = audioClip;
        
        Pool = new GameObjectPool(Container, go, true, initialSize,
                                  null,
                                  (item) => ItemDisable(item),
                                  (item) => ItemActivate(item));
    }
    
    public virtual List<AudioSource> GetUsedItems ()
    {
        return DoGetUsedItems<AudioSource>();
    }
    
    public virtual AudioSource Get (bool autoPlay = true, bool returnOnComplete = true, Action returnCallback = null)
    {
        AudioSource source = DoGet<AudioSource>();

        if (autoPlay)
        {
            source.Play();
        }

        if (returnOnComplete)
        {
            WaitAudioAndReturn(source, returnCallback);
        }

        return source;
    }
    
    public virtual void Return (AudioSource item)
    {
        if (waits.ContainsKey(item)) StopCoroutine(waits[item]);
        waits.Remove(item);
        item.Stop();
        DoReturn(item.gameObject);
    }


    public void WaitAudioAndReturn (AudioSource audioSource, Action callback = null)
    {
        waits[audioSource] = StartCoroutine(DoWaitAudioAndReturn(audioSource, callback));
    }

    IEnumerator DoWaitAudioAndReturn (AudioSource audioSource, Action callback)
    {
        // Waits only for the rest of the clip: a 3-second clip at time 1 waits 2 seconds. With
        // autoPlay false, time is 0, so the full length is waited.
        yield return new WaitForSeconds(audioSource.clip.length - audioSource.time);

        Return(audioSource);

        if (callback != null)
        {
            callback();
        }
    }
}
