/*
 * Fires a projectile rigidbody forward at speed units per second when Fire1 is pressed, at most
 * once per cooldown seconds.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class Gun : MonoBehaviour
{
	public Rigidbody projectile;
	public int speed;
	public float cooldown;
	private float lastShot;

	public Gun()
	{
		speed = 20;
		cooldown = 0.5f;
		// Starting at -10 lets the first shot fire at once.
		lastShot = -10;
	}

	public void Update()
	{
		// The cap is needed because TargetScript's yellow hits raise speed by 20% each time.
		if (speed > 50)
			speed = 50;
		if (Time.time > (cooldown + lastShot))
		{
			if (Input.GetButtonDown("Fire1"))
			{
				Rigidbody instantiatedProjectile = (Rigidbody)Instantiate(projectile, transform.position, transform.rotation);
				instantiatedProjectile.velocity = transform.TransformDirection(new Vector3(0, 0, speed));
				// Keeps the new projectile from colliding with the shooter's root collider as it
				// leaves the muzzle.
				Physics.IgnoreCollision(instantiatedProjectile.collider, transform.root.collider);
				lastShot = Time.time;
			}
		}
	}

	public void Main()
	{
	}
}
