/*
 * Spawns a projectile every cooldown seconds with no input, launched along the object's local
 * negative y axis at speed.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class KidneysPizza : MonoBehaviour
{
	public Rigidbody projectile;
	public int speed;
	public int cooldown;
	private float lastSpawn;

	public KidneysPizza()
	{
		speed = 20;
		cooldown = 2;
		// Starting at -10 makes the first spawn happen on the first frame.
		lastSpawn = -10;
	}

	public void Update()
	{
		if (Time.time > (cooldown + lastSpawn))
		{
			Rigidbody instantiatedProjectile = (Rigidbody)Instantiate(projectile, transform.position, transform.rotation);
			instantiatedProjectile.velocity = transform.TransformDirection(new Vector3(0, -speed, 0));
			lastSpawn = Time.time;
		}
	}

	public void Main()
	{
	}
}
