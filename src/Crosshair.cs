/*
 * Draws a texture centred on the screen on every GUI pass, using a rectangle computed once at
 * start.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class Crosshair : MonoBehaviour
{
	public Texture2D crosshairTexture;
	public Rect position;

	public void Start()
	{
		// Computed only once, so the rectangle reflects the screen size at Start, and integer
		// division drops odd half-pixels.
		position = new Rect((Screen.width - crosshairTexture.width) / 2, (Screen.height - crosshairTexture.height) / 2, crosshairTexture.width, crosshairTexture.height);
	}

	public void OnGUI()
	{
		GUI.DrawTexture(position, crosshairTexture);
	}

	public void Main()
	{
	}
}
