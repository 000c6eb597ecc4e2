/*
 * On its first collision, spawns explosion at the contact point with its up axis along the surface
 * normal, then destroys itself; otherwise it is destroyed after timeOut seconds.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class Projectile : MonoBehaviour
{
	public GameObject explosion;
	public float timeOut;

	public Projectile()
	{
		timeOut = 1;
	}

	public void OnCollisionEnter(Collision collision)
	{
		ContactPoint contact = collision.contacts[0];
		Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
		Vector3 pos = contact.point;
		Instantiate(explosion, pos, rot);
		Destroy(this.gameObject);
	}

	public void Start()
	{
		Destroy(this.gameObject, timeOut);
	}

	public void Main()
	{
	}
}
