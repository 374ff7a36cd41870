// The engine's part, which scenes and the engine itself play in a real build: builds each level's objects,
// feeds input and reports the collisions that physics would. The scripts in src/ do the rest.
using System;
using System.Linq;
using UnityEngine;

public static class engineHost
{
	/// <summary>
	/// The frame loop calls this with the requested index once the scene is cleared. Levels 0 and 4
	/// each get one object with one script. Only level 1 builds the play field below, and any other
	/// index builds nothing.
	/// </summary>
	public static void load(int level)
	{
		if(level == 0) new GameObject("menu", typeof(mainMenuController));
		if(level == 4) new GameObject("gameOver", typeof(gameOver));
		if(level != 1) return;
		new GameObject("game", typeof(scoreController), typeof(timingScript));
		// The basket carries the wizard tag, so hit(arrow, "wizard") and the tests reach it by
		// that tag.
		new GameObject("basket") { tag = "wizard" }.AddComponent<basketController>().moveSpeed = 4;
		GameObject staff = new GameObject("staff") { tag = "staff" };
		staff.AddComponent<wizardStaffController>().rotationSpeed = 90;
		wizardShootingController shooting = staff.AddComponent<wizardShootingController>();
		shooting.fireball = prefab("fireball", typeof(fireballController));
		shooting.force = 300;
		Rigidbody arrow = prefab("arrow", typeof(arrowController));
		for(int i = 1; i <= 3; i++)
		{
			GameObject archer = new GameObject("archer" + i) { tag = "archer" + i };
			// The archers stand at x = 2, 4 and 6 for i = 1 to 3. The tests tell arrows apart by
			// the x of the archer that shot them, so these values must stay distinct.
			archer.transform.position = new Vector3(2 * i, 3, 0);
			archerShootingController shooter = archer.AddComponent<archerShootingController>();
			shooter.arrow = arrow;
			shooter.maxRange = 1200;
			GameObject model = new GameObject("archerModel" + i, typeof(Renderer)) { tag = "archerModel" };
			model.transform.position = archer.transform.position;
			model.AddComponent<archerController>().archerFalling = new Material { name = "archerFalling" };
		}
		new GameObject("platform", typeof(platformController)) { tag = "platform" };
		new GameObject("floor", typeof(floorController)) { tag = "floor" }.transform.position = new Vector3(0, -6, 0);
		new GameObject("chain") { tag = "chandelierChain" };
		GameObject chandelier = new GameObject("chandelier", typeof(Rigidbody)) { tag = "chandelier" };
		chandelier.rigidbody.isKinematic = true;
		chandelierController falling = chandelier.AddComponent<chandelierController>();
		falling.materials = new[] { new Material { name = "warlordDressed" }, new Material { name = "warlordStruck" } };
		falling.impact = new AudioClip { name = "impact" };
		new GameObject("warlord", typeof(Renderer), typeof(warlordController)) { tag = "warlord" };
	}

	/// <summary>
	/// Removed from the scene, the template never gets Start, and FindWithTag never returns it, so
	/// a tag lookup finds only clones. Instantiate on the returned Rigidbody hands back the clone's
	/// Rigidbody.
	/// </summary>
	static Rigidbody prefab(string tag, Type script)
	{
		GameObject prefab = new GameObject(tag, typeof(Rigidbody), script) { tag = tag };
		Engine.scene.Remove(prefab); //kept out of the scene until instantiated
		return prefab.rigidbody;
	}

	public static void run(int frames)
	{
		for(int i = 0; i < frames; i++) Engine.Frame();
	}

	//holds space that long, lets go and hands back the new fireball
	public static GameObject fire(float seconds)
	{
		Input.keys.Add("space");
		// Each frame is 1/32 s. For example, 3 s holds space for 96 frames and brings shotPower to
		// exactly 3; the cast drops any part frame.
		run((int) (seconds / Time.deltaTime));
		// The next frame sees space only in Input.before, so GetKeyUp fires and the shot is made.
		Input.keys.Clear();
		run(2); //it leaves the staff, then its Start runs
		// Clones are appended to the end of the scene, so the last fireball is this shot's; Last
		// throws if there is none.
		return Engine.scene.Last(g => g.tag == "fireball");
	}

	//a collision, reported to both sides as physics would
	public static void hit(GameObject a, string tag)
	{
		// Only the first object with that tag is hit, for example archerModel1 of the three
		// models.
		GameObject b = GameObject.FindWithTag(tag);
		a.SendMessage("OnCollisionEnter", new Collision(b, a.transform.position));
		b.SendMessage("OnCollisionEnter", new Collision(a, a.transform.position));
		// The extra frame carries out the destroys and level loads that the handlers asked for.
		run(1);
	}

	static void show(string screen)
	{
		Console.WriteLine(screen + ": " + string.Join(" | ", GUI.labels));
	}

	public static void Main(string[] args)
	{
		// The loader must be set before any frame loads a level.
		Application.loader = load;
		Application.LoadLevel(0);
		// Frame one builds level 0 at its end; frame two runs the menu's OnGUI, whose labels show
		// prints.
		run(2);
		show("Main menu");
		GUI.typed = args.Length > 0 ? args[0] : "Merlin";
		GUI.clicks.Add("Play");
		run(2);
		Input.axes["Horizontal"] = 1;
		Input.axes["Vertical"] = 1;
		// 16 frames are half a second of movement and turning.
		run(16);
		Input.axes.Clear();
		show("Level");
		GameObject fireball = fire(3);
		hit(fireball, "platform");
		fireball.SendMessage("OnBecameInvisible");
		hit(fire(1), "chandelierChain");
		hit(GameObject.FindWithTag("chandelier"), "warlord");
		show("Level");
		hit(GameObject.FindWithTag("arrow"), "wizard");
		hit(GameObject.FindWithTag("arrow"), "floor");
		hit(GameObject.FindWithTag("arrow"), "wizard");
		show("Level");
		// The tests expect the third hit on the warlord to end the game.
		for(int i = 0; i < 3; i++) hit(fire(0.5f), "warlord");
		run(1);
		show("Game over");
		GUI.clicks.Add("Back to main menu");
		run(2);
		show("Main menu");
	}
}
