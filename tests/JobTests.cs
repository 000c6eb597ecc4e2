/*
 * Xunit tests that build the gallery scene, step it with Gallery.Run and check the static state of
 * scene, time, score and GUI. Play builds the scene, takes the dropper out and clicks once; Until,
 * Out and Blast then advance frames to the moment a check needs. All this state is static and
 * shared, which is why the tests do not run in parallel and each one starts with Build.
 */
using System.Numerics;
using UnityEngine;
using Xunit;
using static Gallery;
using static UnityEngine.Color;
using static UnityEngine.Engine;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	/// <summary>
	/// Counts the frames run by Until across all tests and is never reset, so the assertion ends a
	/// wait whose condition never comes true.
	/// </summary>
	static int frames;

	// Without the dropper, whose shots would change the score too.
	static void Play()
	{
		Build();
		GameObject.scene.Remove(GameObject.Find("/Dropper"));
		Run(1, "Mouse0");
	}

	static void Until(Func<bool> done)
	{
		while (!done())
		{
			Assert.True(++frames < 999999);
			Run(1);
		}
	}

	static TargetScript Out(int index = 0)
	{
		var target = targets[index];
		Until(() => target.transform.position.y == 1.5f);
		Run(1);
		return target;
	}

	static GameObject Blast(TargetScript target, float distance)
	{
		// The clone lands in the scene, placed distance in front of the target along z: a target
		// at z 10 and a distance of 0.5 give z 9.5.
		var blast = UnityEngine.Object.Instantiate(explosion, target.transform.position - distance * Vector3.UnitZ, Quaternion.Identity);
		Run(1);
		return (GameObject)blast;
	}

	[Fact]
	public void PausedUntilClickedAndAfterEscape()
	{
		Build();
		Run(9);
		// While paused, time stays at 0, because each frame's deltaTime is its length times
		// timeScale.
		Assert.Equal((0f, 0f, false), (Time.timeScale, Time.time, Screen.lockCursor));
		Run(1, "Mouse0");
		Assert.Equal((1f, true), (Time.timeScale, Screen.lockCursor));
		Run(1, "Escape");
		Assert.Equal(0f, Time.timeScale);
		Quit();
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ShotGoesForwardOncePerCooldownPastThePlayerForOneSecond()
	{
		Play();
		gun.speed = 80;
		Run(24, "Fire1");
		Run(24, "Fire1");
		Assert.Equal(new Vector3(0, 0, 50), Assert.Single(All<Rigidbody>(), b => b.velocity.Z > 0).velocity);
		Assert.Empty(All<Explode>());
		Run(4);
		Assert.Empty(All<Projectile>());
	}

	[Fact]
	public void ShotLeavesAnExplosionTurnedToTheSurfaceItMeets()
	{
		Play();
		Out(1);
		Run(1, "Fire1");
		Until(() => All<Explode>().Count > 0);
		var explosion = All<Explode>()[0].transform;
		Assert.Equal((new Vector3(0, 1.5f, 9.5f), Quaternion.FromToRotation(Vector3.up, -Vector3.UnitZ)), (explosion.position, explosion.rotation));
		Assert.Empty(All<Projectile>());
	}

	[Fact]
	public void ExplosionHitsAStillOutTargetWithinItsRadiusAndIsGoneAfterOneSecond()
	{
		Play();
		var target = targets[0];
		Blast(target, 0.5f);
		Until(() => target.transform.position.y == 0.75f);
		Blast(target, 0.5f);
		Out();
		Blast(target, 0.52f);
		Assert.Equal(0, player.score);
		var blast = Blast(target, 0.5f);
		Assert.NotEqual(0, player.score);
		Run(50);
		Assert.False(blast);
	}

	[Fact]
	public void TargetComesOutInColourAfterTwoToFourSecondsAndGoesBack()
	{
		Play();
		var target = Out();
		var outAt = Time.time;
		Assert.InRange(outAt, 2.1f, 4.2f);
		Assert.NotEqual(grey, target.renderer.material.color);
		Until(() => target.transform.position.y == 0);
		Assert.InRange(Time.time - outAt, 1.9f, 4.1f);
		Assert.Equal(grey, target.renderer.material.color);
	}

	[Fact]
	public void EachColourScoresByItsRuleWithItsSound()
	{
		Play();
		// Five is every Color value but grey, which a target that is out does not show.
		for (var seen = new HashSet<UnityEngine.Color>(); seen.Count < 5;)
		{
			var target = Out();
			var (colour, score, fire) = (target.renderer.material.color, player.score, gun.speed / gun.cooldown);
			var speaker = new StringWriter();
			// The stub prints each sound, so capturing the console shows which clip played.
			Console.SetOut(speaker);
			Blast(target, 0.5f);
			var change = player.score - score;
			Assert.Equal(colour switch { red => -15, blue => 10, yellow => 20, green => 100, _ => change == 25 ? 25 : -25 }, change);
			Assert.Equal($"sound: {(change < 0 ? red : colour == magenta ? blue : colour)} at volume 1\n", speaker.ToString());
			Assert.Equal(colour == yellow, gun.speed / gun.cooldown > fire);
			seen.Add(colour);
		}
	}

	[Fact]
	public void ScoreIsShownEveryFrameAndMusicPlaysOnce()
	{
		var speaker = new StringWriter();
		Console.SetOut(speaker);
		Build();
		Run(3);
		player.addScore();
		Run(1);
		Assert.Equal("1", player.scoreGUI.text);
		Assert.Equal("sound: music at volume 0.5\n", speaker.ToString());
	}

	[Fact]
	public void CrosshairIsDrawnAtTheCentreOnEveryGuiPass()
	{
		Build();
		Run(2);
		// This is the centre for a 32 px texture on the stub's 800 by 600 screen: (800 − 32)/2 =
		// 384 and (600 − 32)/2 = 284.
		Assert.Equal([new Rect(384, 284, 32, 32)], GUI.drawn);
	}

	[Fact]
	public void BlockerTurnsFiftyDegreesASecondOnlyWhilePlaying()
	{
		Build();
		Run(50);
		Run(51, "Mouse0");
		// The click frame still has deltaTime 0, since it is set before the click is handled, so
		// the other 50 frames of 0.02 s make one second. Asin(Z)·360/π turns the half-angle sine
		// into degrees.
		Assert.Equal(50, 360 / MathF.PI * MathF.Asin(blocker.transform.rotation.Z), 3);
	}

	[Fact]
	public void DropperLetsAProjectileFallEveryTwoSecondsOnlyWhilePlaying()
	{
		Build();
		// 200 paused frames leave time at 0. After the click, the remaining 101 frames give 2.02
		// s.
		Run(200);
		Assert.Single(All<Projectile>());
		Run(102, "Mouse0");
		Assert.Equal(new Vector3(0, -20, 0), Assert.Single(All<Projectile>()).rigidbody.velocity);
	}
}
