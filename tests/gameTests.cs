/*
 * Checks the game's scripts by driving the stub engine frame by frame, and asserts on scene
 * contents, GUI labels, prefs and the scripts' static fields.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

//The jobs played as the example plays them: its levels, input through Input and GUI, collisions through SendMessage
public class gameTests
{
	/// <summary>
	/// xUnit runs this before every test. Time.time, the started set, GUI input and the scripts'
	/// static fields are not reset, so they carry over from earlier tests.
	/// </summary>
	public gameTests()
	{
		Engine.scene.Clear();
		PlayerPrefs.DeleteAll();
		Input.axes.Clear();
		Application.loader = engineHost.load;
	}

	static GameObject find(string tag) => GameObject.FindWithTag(tag);
	/// <summary>
	/// Destroyed objects leave the scene only at the end of the frame that destroyed them.
	/// </summary>
	static bool gone(GameObject g) => !Engine.scene.Contains(g);
	//arrows stand where the archer that shot them stands
	static GameObject[] arrowsOf(string archer) => Engine.scene.Where(g => g.tag == "arrow" && g.transform.position.x == find(archer).transform.position.x).ToArray();

	//from the main menu: the name typed, Play clicked and the level's first frame run
	static void play(string name = "Tester")
	{
		Application.LoadLevel(0);
		engineHost.run(1);
		GUI.typed = name;
		GUI.clicks.Add("Play");
		// Typed text and clicks are set after run(1) because every frame clears them at its end.
		// Frame one of run(2) lets the menu's OnGUI read them and ask for level 1, built at that
		// frame's end; frame two starts the level's scripts.
		engineHost.run(2);
	}

	//the warlord's last life taken that many seconds into the game, then the game-over screen drawn
	static void win(string name, int seconds)
	{
		play(name);
		// Set after play, because clicking Play zeroes gameDuration, as the first test asserts.
		timingScript.gameDuration = seconds;
		find("warlord").GetComponent<warlordController>().warlordLives = 1;
		engineHost.hit(engineHost.fire(0.5f), "warlord");
		// The hit's frame loads the end level, so this frame draws its labels.
		engineHost.run(1);
	}

	[Fact]
	public void menuCutsTheNameShowsControlsAndPlayStartsTheGame()
	{
		// A nonzero start makes the reset by Play visible.
		timingScript.gameDuration = 9;
		Application.LoadLevel(0);
		engineHost.run(2);
		Assert.Contains("Hold spacebar to charge and shoot fireballs", GUI.labels);
		// 45 characters typed, of which the assertion expects 40 to be kept.
		GUI.typed = new string('a', 45);
		GUI.clicks.Add("Play");
		engineHost.run(1);
		Assert.Equal(40, mainMenuController.playerName.Length);
		Assert.Equal(0, timingScript.gameDuration);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void menuTableShowsKeptScoresHighestFirst()
	{
		playerPrefsX.SetIntArray("Scores", new[] { 5, 30, 10 });
		playerPrefsX.SetStringArray("playerNames", new[] { "Ann", "Bob", "Cy" });
		Application.LoadLevel(0);
		engineHost.run(2);
		// After the heading, scores and names alternate, highest score first, and each name stays
		// with its own score: 30 Bob, 10 Cy, 5 Ann.
		Assert.Equal(new[] { " 30", " Bob", " 10", " Cy", " 5", " Ann" }, GUI.labels.SkipWhile(l => l != "HighScores: ").Skip(1));
	}

	[Fact]
	public void basketMovesAlongXAtMoveSpeed()
	{
		play();
		GameObject basket = find("wizard");
		Input.axes["Horizontal"] = -1;
		// 32 frames of 1/32 s make one second, so a basket starting at x 0 should end at x
		// -moveSpeed.
		engineHost.run(32);
		Assert.Equal(-basket.GetComponent<basketController>().moveSpeed, basket.transform.position.x, 3);
	}

	[Fact]
	public void staffTurnsAtRotationSpeedAndHudCountsWholeSeconds()
	{
		play();
		GameObject staff = find("staff");
		Input.axes["Vertical"] = 1;
		engineHost.run(16);
		Input.axes.Clear();
		// 16 frames make half a second of turning, so the angle should be half of rotationSpeed,
		// e.g. 45 for 90. The 96 frames after that carry the clock past three whole seconds.
		engineHost.run(96);
		float angle = staff.transform.eulerAngles.z;
		Assert.Equal(staff.GetComponent<wizardStaffController>().rotationSpeed / 2f, angle, 2);
		Assert.Equal(new[] { "Angle: " + angle, "Lives: 3", "Score: 0", "Time: 3" }, GUI.labels);
	}

	[Fact]
	public void heldSpaceChargesAndLettingGoShootsAlongTheAim()
	{
		play();
		Input.axes["Vertical"] = 1;
		engineHost.run(16);
		Input.axes.Clear();
		Vector3 soft = engineHost.fire(1).rigidbody.velocity;
		Vector3 hard = engineHost.fire(2).rigidbody.velocity;
		// Exactly 2, because 64 steps of 1/32 add up without rounding.
		Assert.Equal(2, wizardShootingController.shotPower);
		Assert.True(hard.magnitude > soft.magnitude && soft.magnitude > 0);
		Assert.True(hard.x > 0);
		// The staff was turned to 45 degrees, so the shot's x and y parts match.
		Assert.Equal(hard.x, hard.y, 3);
	}

	[Fact]
	public void fireballDropsTheChandelierAndIsGoneOnArcherModelOrFloor()
	{
		play();
		engineHost.hit(engineHost.fire(0.5f), "chandelierChain");
		Assert.Null(find("chandelierChain"));
		Assert.False(find("chandelier").rigidbody.isKinematic);
		Assert.True(find("chandelier").rigidbody.useGravity);
		foreach(string tag in new[] { "archerModel", "floor" })
		{
			GameObject fireball = engineHost.fire(0.5f);
			engineHost.hit(fireball, tag);
			Assert.True(gone(fireball));
		}
	}

	[Fact]
	public void fireballOnPlatformPushesFromOneAndAHalfAndBreaksFromThreeSeconds()
	{
		play();
		GameObject platform = find("platform");
		engineHost.hit(engineHost.fire(1), "platform");
		Assert.Equal(0, platform.transform.position.x);
		engineHost.hit(engineHost.fire(1.5f), "platform");
		Assert.Equal(5, platform.transform.position.x);
		Assert.False(gone(platform));
		engineHost.hit(engineHost.fire(3), "platform");
		Assert.True(gone(platform));
		Assert.Equal(2, scoreController.score);
	}

	[Fact]
	public void chandelierFallingOnTheWarlordChangesHisLookAndTurnsHim()
	{
		play();
		wizardShootingController.firestorm = false;
		GameObject warlord = find("warlord"), chandelier = find("chandelier");
		chandelierController falling = chandelier.GetComponent<chandelierController>();
		Assert.Same(falling.materials[0], warlord.renderer.material);
		engineHost.hit(chandelier, "warlord");
		Assert.Same(falling.materials[1], warlord.renderer.material);
		Assert.Equal(270, warlord.transform.eulerAngles.y, 2);
		Assert.True(wizardShootingController.firestorm);
		Assert.Contains(Engine.scene, g => g.GetComponent<AudioSource>()?.played == falling.impact); //still playing once the chandelier is gone
	}

	[Fact]
	public void eachFireballTakesAWarlordLifeAndTheLastEndsTheGame()
	{
		play();
		for(int i = 0; i < 3; i++)
		{
			Assert.Equal(1, Application.loadedLevel);
			engineHost.hit(engineHost.fire(0.5f), "warlord");
		}
		Assert.Equal(4, Application.loadedLevel);
		// 20 plus 2 for each of the 3 lives is 26, and the test expects it times 5 here.
		Assert.Equal((20 + 2 * 3) * 5, scoreController.score);
	}

	[Fact]
	public void lastLifeAddsTheLivesBonusAndMultipliesByTheTimeBand()
	{
		// The same 26 is expected times 5 up to 60 s, times 2 from 61 to 180 s, and times 1 after
		// that.
		foreach(var (seconds, score, message) in new[] { (60, 130, "5x Multiplier"), (61, 52, "2x Multiplier"), (180, 52, "2x Multiplier"), (181, 26, "No Multiplier") })
		{
			win("Tester", seconds);
			Assert.Equal(score, scoreController.score);
			Assert.Equal(message, fireballController.multiplierMessage);
		}
	}

	[Fact]
	public void highScoreAddsNewNamesAndReplacesABestOnlyWhenBeaten()
	{
		win("Ann", 100);
		Assert.True(fireballController.hasHighScore);
		win("Ann", 200);
		Assert.False(fireballController.hasHighScore);
		win("Bob", 200);
		Assert.Equal(new[] { 52, 26 }, playerPrefsX.GetIntArray("Scores"));
		// Ann's 130 beats her kept 52 and takes its place, while Bob's 26 stays second.
		win("Ann", 0);
		Assert.True(fireballController.hasHighScore);
		Assert.Equal(new[] { "Ann", "Bob" }, playerPrefsX.GetStringArray("playerNames"));
		Assert.Equal(new[] { 130, 26 }, playerPrefsX.GetIntArray("Scores"));
	}

	[Fact]
	public void eachArcherShootsWithinOneToFourSeconds()
	{
		play();
		// 30 frames is under one second, so no archer has shot yet; 130 frames in all pass the
		// four-second mark at 128.
		engineHost.run(30);
		Assert.Null(find("arrow"));
		engineHost.run(100);
		foreach(string tag in new[] { "archer1", "archer2", "archer3" })
			Assert.NotEmpty(arrowsOf(tag));
	}

	[Fact]
	public void archersTagsSetTheLeastForceOfTheirArrows()
	{
		play();
		var leastForces = new[] { ("archer1", 90), ("archer2", 700), ("archer3", 990) };
		foreach(var (tag, least) in leastForces)
			find(tag).GetComponent<archerShootingController>().maxRange = least + 1;
		engineHost.run(132);
		foreach(var (tag, least) in leastForces)
			foreach(GameObject arrow in arrowsOf(tag))
				Assert.Equal(-least, arrow.rigidbody.velocity.x, 2);
	}

	[Fact]
	public void arrowOnTheWizardTakesALifeAndWithNoneLeftTheGameIsLost()
	{
		play();
		// 260 frames, about 8 s, so that arrows are on hand for the hits below.
		engineHost.run(260);
		foreach(string tag in new[] { "floor", "archerModel", "wizard", "wizard", "wizard" })
		{
			GameObject arrow = find("arrow");
			engineHost.hit(arrow, tag);
			Assert.True(gone(arrow));
		}
		// The three wizard hits used up all 3 lives, yet the game is not lost until one more arrow
		// lands.
		Assert.Equal(0, scoreController.lives);
		Assert.False(arrowController.hasLost);
		engineHost.hit(find("arrow"), "wizard");
		Assert.True(arrowController.hasLost);
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void fallingArcherChangesLookAndFallingFoesScore()
	{
		play();
		GameObject model = find("archerModel");
		archerController archer = model.GetComponent<archerController>();
		Assert.NotSame(archer.archerFalling, model.renderer.material);
		// A y of -5 is expected to switch the model to its falling material.
		model.transform.position = new Vector3(0, -5, 0);
		engineHost.run(1);
		Assert.Same(archer.archerFalling, model.renderer.material);
		engineHost.hit(model, "floor");
		GameObject warrior = new GameObject("warrior") { tag = "warriorModel" };
		engineHost.hit(warrior, "platform");
		Assert.True(gone(model) && gone(warrior));
		Assert.Equal(25, scoreController.score);
	}

	[Fact]
	public void gameOverShowsEachEndWithoutAnEarlierGamesFlags()
	{
		win("Ann", 0);
		Assert.Equal(new[] { "You have defeated the Warlord!", "Score 130", " 5x Multiplier", "New Highscore! " }, GUI.labels);
		GUI.clicks.Add("Back to main menu");
		engineHost.run(1);
		Assert.Equal(0, Application.loadedLevel);
		play("Ann");
		// With no lives left, the next arrow on the wizard should lose the game.
		scoreController.lives = 0;
		// 132 frames pass the four-second mark, so an arrow exists.
		engineHost.run(132);
		engineHost.hit(find("arrow"), "wizard");
		engineHost.run(1);
		Assert.Equal(new[] { "You have died", "Score 0" }, GUI.labels);
		win("Ann", 200);
		// No new-high-score line this time: Ann's kept best of 130 beats 26.
		Assert.Equal(new[] { "You have defeated the Warlord!", "Score 26", " No Multiplier" }, GUI.labels);
	}

	[Fact]
	public void whatLeavesTheViewIsDestroyed()
	{
		play();
		engineHost.run(132);
		GameObject[] leaving = { find("archer1"), find("archerModel"), find("arrow"), engineHost.fire(0.5f) };
		foreach(GameObject g in leaving) g.SendMessage("OnBecameInvisible");
		engineHost.run(1);
		Assert.All(leaving, g => Assert.True(gone(g)));
	}

	[Fact]
	public void floorReportsTheHitAndItsX()
	{
		play();
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		// The contact point given here is what the expected "X pos:1.5" line reports.
		find("floor").SendMessage("OnCollisionEnter", new Collision(find("wizard"), new Vector3(1.5f, -6, 0)));
		Assert.Equal("Hit Floor" + Environment.NewLine + "X pos:1.5" + Environment.NewLine, output.ToString());
	}

	[Fact]
	public void prefsArraysKeepIntsAndStrings()
	{
		playerPrefsX.SetIntArray("Scores", new[] { 3, -1, 70000 });
		// BinaryWriter keeps strings as UTF-8 with a length prefix, so empty and non-ASCII names
		// read back unchanged.
		playerPrefsX.SetStringArray("playerNames", new[] { "Ann", "", "Zoë" });
		Assert.Equal(new[] { 3, -1, 70000 }, playerPrefsX.GetIntArray("Scores"));
		Assert.Equal(new[] { "Ann", "", "Zoë" }, playerPrefsX.GetStringArray("playerNames"));
	}

	[Fact]
	public void prefsArraysMissingOrKeptAsAnotherTypeReadEmpty()
	{
		playerPrefsX.SetIntArray("Scores", new[] { 3 });
		// The type byte marks this key as Int32, so the string getter reads nothing.
		Assert.Empty(playerPrefsX.GetStringArray("Scores"));
		Assert.Empty(playerPrefsX.GetIntArray("missing"));
	}
}
