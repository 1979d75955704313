/*
 * Plays audio clips in order, one per button click, and shows hidden targets after the last one.
 * The click after that unhooks and disables every listed button.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class EasterEggTrigger : MonoBehaviour
{
    AudioSource audioSource;

    [SerializeField] AudioClip[] clips;
    [SerializeField] GameObject[] targets;
    [SerializeField] Button[] buttons;

    int index;
    /// <summary>
    /// True once index equals the clip count; with three clips, the third Advance makes it true.
    /// </summary>
    public bool HasTriggered { get { return index == clips.Length; } }

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();

        buttons.ForEach(b =>
        {
            b.onClick.AddListener(OnButtonClick);
        });

        targets.ForEach(t =>
        {
            // Targets stay hidden until the sequence completes.
            t.SetActive(false);
        });
    }

    void OnButtonClick()
    {
        if (!HasTriggered)
        {
            Advance();
        }

        else buttons.ForEach(b =>
        {
            b.onClick.RemoveListener(OnButtonClick);
            b.interactable = false;
        });
    }

    public void DoReset() { index = 0; }

    public void Advance()
    {
        SetClip();
        audioSource.Play();
        // Incremented after playing, so index names the next clip to play.
        index++;

        if (HasTriggered)
        {
            targets.ForEach(t =>
            {
                t.SetActive(true);
            });
        }
    }

    void SetClip() { audioSource.clip = clips[index]; }
}
