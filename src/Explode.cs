/*
 * Removes its object after explosionTime seconds, and at spawn sends BeenHit with damage 1 upwards
 * from each rigidbody within explosionRadius.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class Explode : MonoBehaviour
{
	private float explosionTime;
	private float explosionRadius;

	public Explode()
	{
		explosionTime = 1;
		explosionRadius = 0.01f;
	}

	public void Start()
	{
		Destroy(this.gameObject, explosionTime);

		// A radius of 0.01 reaches only colliders practically touching the spawn point, which
		// Projectile places at the contact point.
		Collider[] hitList = Physics.OverlapSphere(transform.position, explosionRadius);
		foreach (Collider hit in hitList)
		{
			if (hit.rigidbody)
			{
				hit.rigidbody.SendMessageUpwards("BeenHit", 1, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public void Main()
	{
	}
}
