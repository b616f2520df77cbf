/*
 * Draws the assigned car texture at the screen's top-left corner at its own pixel size on every
 * GUI pass.
 */
using System;
using UnityEngine;

[Serializable]
public class PropsGUI : MonoBehaviour
{
	public PropsGUI()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnGUI()
	{
		GUI.DrawTexture(new Rect(0f, 0f, this.car.width, this.car.height), this.car);
	}

	public virtual void Main()
	{
	}

	public Texture car;
}
