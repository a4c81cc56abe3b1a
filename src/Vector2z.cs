using UnityEngine;

/// <summary>
/// A point of the floor plan: x and z of the world, with y reading z as the plan's second axis.
/// </summary>
public struct Vector2z
{
	public float x;
	public float z;

	public Vector2z(float x, float z)
	{
		this.x = x;
		this.z = z;
	}

	public float y { get { return z; } }

	public Vector2 vector2 { get { return new Vector2(x, z); } }
}
