/*
 * Runs a pop-up target that slides out of or into its wall along one axis. While still, it waits a
 * random 2 to 4 seconds and then toggles between hidden (activ 0) and an active colour. activ sets
 * the colour each frame and, in BeenHit, the score change, the sound and any gun upgrade. moving
 * gates both toggling and scoring, so a target counts only once it has stopped. Activate and
 * DeActivate flip movement and take one step, which puts the target back inside the band Move
 * checks so it keeps sliding.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class TargetScript : MonoBehaviour
{
	private int activ;
	private float startActive;
	private float lastActive;
	private Vector3 startPosition;
	public Vector3 movement;
	private int moving;
	public float minMoveDistance;
	public float maxMoveDistance;
	public int moveAxis;

	public AudioClip redSound;
	public AudioClip blueSound;
	public AudioClip yellowSound;
	public AudioClip greenSound;

	public TargetScript()
	{
		activ = 0;
		// The integer overload is used, so the delay is 2, 3 or 4 seconds.
		startActive = UnityEngine.Random.Range(2, 5);
		lastActive = 0;
		moving = 1;
		minMoveDistance = 0;
		maxMoveDistance = 1.5f;
		moveAxis = 1;
	}

	public void Start()
	{
		// The spawn point is the rest position that Move measures the slide from.
		startPosition.y = transform.position.y;
		startPosition.x = transform.position.x;
		startPosition.z = transform.position.z;
		// Negated here so the first Activate negates it back to the configured direction before
		// stepping out.
		movement = -movement;
	}

	public void Update()
	{
		this.Move(moveAxis);

		if (activ == 0)
			renderer.material.color = Color.grey;
		else if (activ == 1)
			renderer.material.color = Color.red;
		else if (activ == 2)
			renderer.material.color = Color.blue;
		else if (activ == 3)
			renderer.material.color = Color.yellow;
		else if (activ == 4)
			renderer.material.color = Color.green;
		else if (activ == 5)
			renderer.material.color = Color.magenta;

		// Toggles only when stopped and the delay has passed, so an active target that is not hit
		// in time retracts.
		if (Time.time > startActive + lastActive && moving == 0)
		{
			if (activ == 0)
				this.Activate();
			else
				this.DeActivate();
			lastActive = Time.time;
			startActive = UnityEngine.Random.Range(2, 5);
		}
	}

	public void Move(int axis)
	{
		if (axis == 1)
		{
			// Slides only while strictly inside the band; at start the position equals
			// startPosition, which fails the test with minMoveDistance 0, so the target begins
			// still.
			if (transform.position.y > (startPosition.y + minMoveDistance) && transform.position.y < (startPosition.y + maxMoveDistance))
			{
				moving = 1;
				transform.position = transform.position + movement;
			}
			else
			{
				moving = 0;
			}
		}
		else if (axis == 2)
		{
			if (transform.position.x > (startPosition.x + minMoveDistance) && transform.position.x < (startPosition.x + maxMoveDistance))
			{
				moving = 1;
				transform.position = transform.position + movement;
			}
			else
			{
				moving = 0;
			}
		}
		else if (axis == 3)
		{
			if (transform.position.z > (startPosition.z + minMoveDistance) && transform.position.z < (startPosition.z + maxMoveDistance))
			{
				moving = 1;
				transform.position = transform.position + movement;
			}
			else
			{
				moving = 0;
			}
		}
	}

	public void Activate()
	{
		// Moving out of wall
		movement = -movement;
		// This single step moves the position back inside the band so Move resumes sliding.
		transform.position = transform.position + movement;
		// Set color
		activ = UnityEngine.Random.Range(1, 3);
		// spcl runs from 1 to 74: 1–4 gives yellow, 5–6 green, 7–10 magenta, and the rest keep red
		// or blue.
		int spcl = UnityEngine.Random.Range(1, 75);
		if (spcl < 5)
			activ = 3;
		if (spcl == 5 || spcl == 6)
			activ = 4;
		if (spcl >= 7 && spcl <= 10)
			activ = 5;
	}

	public void DeActivate()
	{
		// Moving into wall
		movement = -movement;
		transform.position = transform.position + movement;
		// Deactivate
		activ = 0;
		// Set next activate time
		lastActive = Time.time;
		startActive = UnityEngine.Random.Range(2, 5);
	}

	public void BeenHit(float damage)
	{
		GameObject player = GameObject.Find("/FirstPersonController");
		PlayerStuff playerStats = (PlayerStuff)player.GetComponent("PlayerStuff");

		// Hits on hidden or still-moving targets are ignored.
		if (activ != 0 && moving == 0)
		{
			if (activ == 1)
			{
				playerStats.score -= 15;
				audio.PlayOneShot(redSound, 1.0f / (audio.volume));
			}
			else if (activ == 2)
			{
				playerStats.score += 10;
				audio.PlayOneShot(blueSound, 1.0f / (audio.volume));
			}
			else if (activ == 3)
			{
				playerStats.score += 20;
				GameObject gun = GameObject.Find("/FirstPersonController/Main Camera/Gun");
				Gun gunScript = (Gun)gun.GetComponent("Gun");
				// Range(-1, 1) returns -1 or 0, so each branch has even odds.
				if (UnityEngine.Random.Range(-1, 1) != 0)
					gunScript.cooldown = gunScript.cooldown / 1.5f;
				else
					gunScript.speed = (int)(gunScript.speed * 1.2f);
				audio.PlayOneShot(yellowSound, 1.0f / (audio.volume));
			}
			else if (activ == 4)
			{
				playerStats.score += 100;
				audio.PlayOneShot(greenSound, 1.0f / (audio.volume));
			}
			else if (activ == 5)
			{
				if (UnityEngine.Random.Range(-1, 1) != 0)
				{
					playerStats.score += 25;
					audio.PlayOneShot(blueSound, 1.0f / (audio.volume));
				}
				else
				{
					playerStats.score -= 25;
					audio.PlayOneShot(redSound, 1.0f / (audio.volume));
				}
			}
			// Retracts the target and restarts its 2–4 second timer after any scoring hit.
			this.DeActivate();
		}
	}

	public void Main()
	{
	}
}
