/*
 * Plays the sibling Audio component over and over. Play starts a coroutine that plays the sound,
 * waits its Length plus interval seconds, then plays it again, until Stop silences the sound and
 * stops that coroutine by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(Audio))]
public class AudioRepeat : MonoBehaviour {

	private Audio audioSource;

	[SerializeField]
	private float interval;

	private void Awake() {
		audioSource = GetComponent<Audio>();
	}

	public void Play () {
		StartCoroutine("DoRepeat");
	}

	private IEnumerator DoRepeat() {
		while (true) {
			audioSource.Play();
			yield return new WaitForSeconds(audioSource.Length + interval);
		}
	}

	public void Stop () {
		audioSource.Stop();
		StopCoroutine("DoRepeat");
	}
}
