/*
 * Spins its object about the local z axis at speed degrees per second, independent of frame rate.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class Blocker : MonoBehaviour
{
	public float speed;

	public Blocker()
	{
		speed = 50;
	}

	public void Update()
	{
		transform.Rotate(0, 0, speed * Time.deltaTime);
	}

	public void Main()
	{
	}
}
