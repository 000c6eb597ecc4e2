/*
 * Ties pausing to cursor lock: the game starts paused with a free cursor, locking the cursor
 * resumes it, and losing the lock pauses it again. Update compares Screen.lockCursor against
 * wasLocked so that SetPause runs only when the lock changes.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class lockCursor : MonoBehaviour
{
	private bool wasLocked;

	public lockCursor()
	{
		wasLocked = false;
	}

	public void Start()
	{
		this.SetPause(true);
		Screen.lockCursor = false;
	}

	public void OnApplicationQuit()
	{
		// Restores normal time on quit, since pausing sets the scale to 0.
		Time.timeScale = 1;
	}

	public void SetPause(bool pause)
	{
		// Clears the input axes so that held input does not carry across the pause change.
		Input.ResetInputAxes();
		if (pause)
			Time.timeScale = 0;
		else
			Time.timeScale = 1;
	}

	public void OnMouseDown()
	{
		Screen.lockCursor = true;
		this.SetPause(false);
	}

	public void Update()
	{
		// Clicking anywhere locks the cursor, and the check below then unpauses.
		if (Input.GetMouseButton(0))
			Screen.lockCursor = true;

		if (!Screen.lockCursor && wasLocked)
		{
			wasLocked = false;
			this.SetPause(true);
		}
		else if (Screen.lockCursor && !wasLocked)
		{
			wasLocked = true;
			this.SetPause(false);
		}
	}

	public void Main()
	{
	}
}
