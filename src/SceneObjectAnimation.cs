/*
 * Loops the object's clip while enabled: a random start delay, a forward or backward pass, then a
 * pause for the clip length plus a random wait, and a restart. OnDisable stops and rewinds it, so
 * re-enabling starts forward.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class SceneObjectAnimation : MonoBehaviour
{
    private Animation anim;

    [SerializeField] private Range waitOnStart;
    [SerializeField] private Range waitOnEnd;
    [SerializeField] private Range waitBetween;
    [SerializeField] private bool loop = true;

    private bool isBackwards;

    private void Awake()
    {
        anim = GetComponent<Animation>();
    }

    private void OnEnable()
    {
        isBackwards = false;
        Play();
    }

    private void OnDisable()
    {
        // Stopping by name works only because Play starts the coroutine by the same string.
        StopCoroutine("WaitAnim");
        anim.Rewind();
        anim.Stop();
    }

    private void Play()
    {
        StartCoroutine("WaitAnim");
    }

    private IEnumerator WaitAnim()
    {
        yield return new WaitForSeconds(waitOnStart.GetRandom());
        // A backward pass starts at the clip end with speed -1 and runs to zero.
        anim[anim.clip.name].time = isBackwards ? anim[anim.clip.name].length : 0;
        anim[anim.clip.name].speed = isBackwards ? -1 : 1;
        anim.Play();
        // For example, a 2-second clip with a waitOnEnd roll of 1 waits 3 seconds after a forward
        // pass.
        yield return new WaitForSeconds(anim.clip.length + (isBackwards ? waitBetween.GetRandom() : waitOnEnd.GetRandom()));
        if(loop)
            isBackwards = !isBackwards;
        Play();
    }
}
