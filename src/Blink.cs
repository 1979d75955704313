/*
 * While this component is enabled, it hides target for a random time taken from rate, shows it
 * again for a random time taken from waitBetween, and repeats. OnDisable stops the loop in
 * whichever state it has reached.
 */
using UnityEngine;
using System.Collections;

public class Blink : MonoBehaviour {

	[SerializeField]
	private GameObject target;

	[SerializeField]
	private Range rate;

	[SerializeField]
	private Range waitBetween;

	private void OnEnable() {
		StartCoroutine("DoBlink");
	}

	private void OnDisable() {
		StopCoroutine("DoBlink");
	}

	private IEnumerator DoBlink() {
		while(true) {
			target.SetActive(false);
			yield return new WaitForSeconds(rate.GetRandom());
			target.SetActive(true);
			yield return new WaitForSeconds(waitBetween.GetRandom());
		}
	}
}
