// The host's part: builds the scene that the Unity editor would hold and plays it from the lines of standard input.
using UnityEngine;

// Engine.Reset empties the scene, timers and ignored collisions, so each call to Build starts a
// fresh scene.
Gallery.Build();
// Reads standard input until it ends. Each line first runs some frames, then prints the state that
// Show reports.
for (string line; (line = Console.ReadLine()) != null;)
{
	var words = line.Split();
	// A leading number gives the frame count, otherwise one frame is run. Every word, the number
	// included, is passed on as a button, so "24 Fire1" runs 24 frames with Fire1 down in the
	// first.
	Gallery.Run(int.TryParse(words[0], out var frames) ? frames : 1, words);
	Console.WriteLine(Gallery.Show());
}
// After input ends, every object still in the scene gets OnApplicationQuit, and the state is shown
// once more.
Engine.Quit();
Console.WriteLine(Gallery.Show());

public static class Gallery
{
	public static PlayerStuff player;
	public static Gun gun;
	public static TargetScript[] targets;
	public static Blocker blocker;
	public static GameObject explosion;

	public static void Build()
	{
		Engine.Reset();
		// The explosion and projectile are prefabs kept out of the scene, so they only serve as
		// templates for Instantiate.
		explosion = new GameObject("Explosion", false);
		explosion.AddComponent<Explode>();
		var projectile = new GameObject("Projectile", false);
		projectile.AddComponent<Collider>().radius = 0.1f;
		projectile.AddComponent<Projectile>().explosion = explosion;

		var controller = Make("FirstPersonController", 0, 1.5f, 0);
		controller.AddComponent<Collider>().radius = 1;
		controller.AddComponent<AudioSource>();
		player = controller.AddComponent<PlayerStuff>();
		player.scoreGUI = controller.AddComponent<GUIText>();
		player.Music = Clip("music");
		controller.AddComponent<lockCursor>();
		controller.AddComponent<Crosshair>().crosshairTexture = new Texture2D { width = 32, height = 32 };
		// The gun sits under the camera, which sits under the controller, so messages sent upwards
		// from the gun reach the controller's components.
		gun = Make("Gun", 0, 1.5f, 0, Make("Main Camera", 0, 1.5f, 0, controller)).AddComponent<Gun>();
		gun.projectile = projectile.AddComponent<Rigidbody>();

		targets = new[] { -2f, 0, 2 }.Select(Target).ToArray();
		blocker = Make("Blocker", -4, 1.5f, 8).AddComponent<Blocker>();
		Make("Dropper", 2, 6, 10).AddComponent<KidneysPizza>().projectile = gun.projectile;
	}

	static GameObject Make(string name, float x, float y, float z, GameObject parent = null)
	{
		var made = new GameObject(name);
		made.transform.position = new(x, y, z);
		made.transform.parent = parent?.transform;
		return made;
	}

	// A target in the wall; it comes out along y, into the gun's line of fire when x is 0.
	static TargetScript Target(float x)
	{
		var made = Make("Target", x, 0, 10);
		made.AddComponent<Collider>();
		made.AddComponent<Rigidbody>();
		made.AddComponent<Renderer>();
		made.AddComponent<AudioSource>();
		var target = made.AddComponent<TargetScript>();
		target.movement = new(0, 0.25f, 0);
		(target.redSound, target.blueSound, target.yellowSound, target.greenSound) = (Clip("red"), Clip("blue"), Clip("yellow"), Clip("green"));
		return target;
	}

	static AudioClip Clip(string name) => new() { name = name };

	public static void Run(int frames, params string[] buttons)
	{
		// Buttons reach only the first of the frames and later ones get none, so a line's input
		// counts as one press.
		for (var i = 0; i < frames; i++)
			Engine.Step(0.02f, i == 0 ? buttons : []);
	}

	public static string Show()
	{
		var turn = blocker.transform.rotation;
		// For a turn about z alone, Z and W are the sine and cosine of half the angle, so
		// 360/π·atan2 gives degrees: 50° makes atan2 about 0.436 and the result 50. Adding 720
		// before % 360 keeps negative turns between 0 and 360.
		return $"t={Time.time:0.00} {(Time.timeScale == 0 ? "paused" : "playing")} score={player.scoreGUI.text}"
			+ $" targets={string.Join(",", targets.Select(t => t.renderer.material.color))} crosshair={string.Join(",", GUI.drawn)}"
			+ $" blocker={(720 + 360 / MathF.PI * MathF.Atan2(turn.Z, turn.W)) % 360:0.#}deg gun={gun.speed}/{gun.cooldown:0.###}s objects={GameObject.scene.Count}";
	}
}
