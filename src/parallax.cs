/*
 * Shifts this object horizontally by the target's x times ParalaxFactor, measured from its start
 * position.
 */
using System;
using UnityEngine;

[Serializable]
public class parallax : MonoBehaviour
{
	public float ParalaxFactor;

	public Transform target;

	private Vector3 initial_pos;

	public parallax()
	{
		ParalaxFactor = 1;
	}

	public virtual void Start()
	{
		initial_pos = transform.position;
	}

	public virtual void Update()
	{
		if (target)
		{
			// Resetting to initial_pos every frame keeps the offset absolute instead of
			// accumulating; with factor 0.5 and target x 10, the object sits 5 units right of its
			// start.
			transform.position = initial_pos;
			float x = transform.position.x + target.position.x * ParalaxFactor;
			Vector3 position = transform.position;
			position.x = x;
			transform.position = position;
		}
	}

	public virtual void Main()
	{
	}
}
