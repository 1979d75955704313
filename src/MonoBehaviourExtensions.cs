using System;
using System.Collections;
using UnityEngine;

public static class MonoBehaviourExtensions
{
	/// <summary>
	/// Runs the action after the given number of frames, on a coroutine of the behaviour.
	/// </summary>
	public static Coroutine InvokeAfterFrames(this MonoBehaviour source, Action action, int frames)
	{
		return source.StartCoroutine(DoInvokeAfterFrames(action, frames));
	}

	private static IEnumerator DoInvokeAfterFrames(Action action, int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			yield return null;
		}
		action();
	}
}
