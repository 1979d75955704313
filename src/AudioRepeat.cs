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

	private Audio sound;

	[SerializeField]
	private float interval;

	private void Awake() {
		sound = GetComponent<Audio>();
	}

	public void Play () {
		StartCoroutine("DoRepeat");
	}

	private IEnumerator DoRepeat() {
		while (true) {
			sound.Play();
			yield return new WaitForSeconds(sound.Length + interval);
		}
	}

	public void Stop () {
		sound.Stop();
		StopCoroutine("DoRepeat");
	}
}
