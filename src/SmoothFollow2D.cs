/*
 * Keeps this object distance units behind its target along its own forward axis after each frame's
 * updates, without changing rotation.
 */
using System;
using UnityEngine;

[Serializable]
public class SmoothFollow2D : MonoBehaviour
{
	public SmoothFollow2D()
	{
	}

	public virtual void LateUpdate()
	{
		this.transform.position = this.target.position - this.transform.forward * this.distance;
	}

	public virtual void Main()
	{
	}

	public Transform target;

	public float distance;
}
