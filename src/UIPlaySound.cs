/*
 * Plays a sound on pointer click, using the AudioSource on the same object when none is assigned.
 * Each click applies the configured pitch and volume; with no clip set, the source plays whatever
 * clip it already holds.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Plays audio when the button is clicked
/// </summary>
public class UIPlaySound : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioClip audioClip;
    [SerializeField, Range(0f, 1f)] private float volume = 1f;
    [SerializeField, Range(0f, 2f)] private float pitch = 1f;

    private void Awake()
    {
        if(!audioSource)
        {
            audioSource = this.GetComponent<AudioSource>();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if(audioClip)
        {
            audioSource.clip = audioClip;
        }
        audioSource.pitch = pitch;
        audioSource.volume = volume;
        audioSource.Play();
    }
}
