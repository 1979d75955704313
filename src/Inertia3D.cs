using System;
using UnityEngine;

/// <summary>
/// Three Inertia, one per axis, that follow a Vector3 target.
/// </summary>
[Serializable]
public class Inertia3D
{
	[SerializeField]
	private Inertia x = new Inertia();
	[SerializeField]
	private Inertia y = new Inertia();
	[SerializeField]
	private Inertia z = new Inertia();

	public Inertia X { get { return x; } }
	public Inertia Y { get { return y; } }
	public Inertia Z { get { return z; } }

	public Vector3 Target
	{
		set
		{
			x.Target = value.x;
			y.Target = value.y;
			z.Target = value.z;
		}
	}

	public void Update()
	{
		x.Update();
		y.Update();
		z.Update();
	}

	public static implicit operator Vector3(Inertia3D source)
	{
		return new Vector3(source.x.Value, source.y.Value, source.z.Value);
	}
}
