using System;
using UnityEngine;

/// <summary>
/// A float Value that follows its Target smoothly: each Update moves it a part of the way, the
/// part growing with the elapsed time and the speed.
/// </summary>
[Serializable]
public class Inertia
{
	[SerializeField]
	private float speed = 5f;

	private float value;
	private float target;

	public float Value
	{
		get { return value; }
		set { this.value = value; }
	}

	public float Target
	{
		get { return target; }
		set { target = value; }
	}

	public void Update()
	{
		value = Mathf.Lerp(value, target, speed * Time.deltaTime);
	}
}
