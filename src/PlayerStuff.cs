/*
 * Holds the score, which TargetScript changes directly, copies it to a GUIText each frame, and
 * plays Music once at start.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class PlayerStuff : MonoBehaviour
{
	public int score;
	public GUIText scoreGUI;
	public AudioClip Music;

	public PlayerStuff()
	{
		score = 0;
	}

	public void Update()
	{
		scoreGUI.text = score.ToString();
	}

	public void addScore()
	{
		score += 1;
	}

	public void Start()
	{
		// The volume scale is 1/(2 × audio.volume), so volume 0.5 gives a scale of 1.
		audio.PlayOneShot(Music, 1.0f / (audio.volume * 2));
	}

	public void Main()
	{
	}
}
