/*
 * Plays the game headlessly through a Session that takes text commands such as click, hover,
 * scroll and wait, then checks scene objects, drawn HUD lines, the cursor and the text the Session
 * writes. xUnit builds a new instance, and so a new Session, for each test, and Run slices the
 * shared writer so each call returns only its own output. Hero, Life, Data and Enemy look their
 * objects up by name on every use instead of caching them, so they follow the scene currently
 * loaded. Most tests begin with StartGame, which presses the menu's start button and waits before
 * the level is played.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of the game, played through the start's commands and scenes.
/// </summary>
public class JobTests {
	/// <summary>
	/// Collects everything the Session writes; the extra Session in the main-menu test writes here
	/// too.
	/// </summary>
	readonly StringWriter output = new StringWriter();
	readonly Session session;

	public JobTests(){
		session = new Session(output);
	}

	/// <summary>
	/// Records the builder's length before sending the commands and returns the text after it, so
	/// if 120 characters were already written the result is Substring(120).
	/// </summary>
	string Run(params string[] lines){
		int from = output.GetStringBuilder().Length;
		foreach (string line in lines) session.Run(line);
		return output.ToString().Substring(from);
	}

	/// <summary>
	/// Clicks at the object's x and z; invariant culture writes fractions with a period whatever
	/// the machine's culture.
	/// </summary>
	string Click(GameObject g){
		return Run(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", g.transform.position.x, g.transform.position.z));
	}

	static Player Hero { get { return GameObject.Find("player").GetComponent<Player>(); } }
	static Health Life { get { return GameObject.Find("player").GetComponent<Health>(); } }
	static Data Data { get { return GameObject.Find("DataObject").GetComponent<Data>(); } }
	/// <summary>
	/// Null until a generator has spawned an enemy.
	/// </summary>
	static GameObject Enemy { get { return GameObject.Find("enemy(Clone)"); } }

	/// <summary>
	/// The click at 500,280 is the start button that loads level0, and the wait lets the level
	/// finish loading before the test goes on.
	/// </summary>
	string StartGame(){
		return Run("click 500 280", "wait 1.2");
	}

	[Fact]
	public void MainMenuResetsDataAndStartsOrQuits(){
		Data data = Data;
		data.gold = 50;
		Assert.Contains("load level0", StartGame());
		// The same Data instance survives the load, and only its values are reset.
		Assert.Same(data, Data);
		Assert.Equal(0, data.gold);
		Assert.Equal(100, data.life);
		// The quit button at 500,330 makes Run return false.
		Assert.False(new Session(output).Run("click 500 330"));
	}

	[Fact]
	public void EnteringALevelPlacesTheHeroFromData(){
		StartGame();
		Assert.False(GameObject.Find("player").GetComponent<Light>().enabled);
		Assert.Contains(Engine.Drawn, d => d.StartsWith("label \"Prepare for level 1\""));
		// With goingToLevel 2 the banner reads "Prepare for level 3", one more than the number
		// set, just as the start reads level 1.
		Data.goingToLevel = 2;
		Data.goingToDoor = 1;
		Data.life = 40;
		Data.gold = 7;
		Data.keys = 2;
		Application.LoadLevel("level2");
		Run("wait 0.1");
		Assert.Equal(new Vector3(40, 0, 40), Hero.transform.position);
		// The camera sits 20 above and 10 behind the hero's (40,0,40).
		Assert.Equal(new Vector3(40, 20, 30), GameObject.Find("Camera").transform.position);
		Assert.Equal(40, Life.life);
		Assert.Equal(7, Hero.gold);
		Assert.Equal(2, Hero.keys);
		Assert.True(GameObject.Find("player").GetComponent<Light>().enabled);
		Assert.Contains(Engine.Drawn, d => d.StartsWith("texture black") && d.Contains("alpha"));
		Assert.Contains(Engine.Drawn, d => d.StartsWith("label \"Prepare for level 3\""));
		Run("wait 1.5");
		Assert.DoesNotContain(Engine.Drawn, d => d.Contains("Prepare") || d.StartsWith("texture black"));
	}

	[Fact]
	public void ClickingTheGroundWalksAndAWallStops(){
		StartGame();
		Assert.Contains("sound footsteps starts", Run("click 16 12", "wait 0.5"));
		Assert.True(Hero.animation.IsPlaying("run"));
		Assert.True(GameObject.Find("pcursor").GetComponent<Projector>().enabled);
		Assert.Contains("sound footsteps stops", Run("wait 1.5"));
		Assert.Equal(new Vector3(16, 0, 12), Hero.transform.position);
		Assert.False(GameObject.Find("pcursor").GetComponent<Projector>().enabled);
		Run("click 16 30", "wait 5");
		// A wall between the hero and z 30 halts the walk somewhere between 17 and 19.5.
		Assert.InRange(Hero.transform.position.z, 17, 19.5f);
		Assert.False(Hero.moving);
	}

	[Fact]
	public void ItemsAreTakenNearOrAfterWalking(){
		StartGame();
		// The key at 12,10 is near enough to the start at 10,10 to be taken without walking.
		Assert.Contains("sound coins", Run("click 12 10"));
		Assert.Equal(1, Hero.keys);
		Assert.Null(GameObject.Find("Key"));
		Run("click 20 10", "wait 3");
		Assert.Equal(10, Hero.gold);
		Run("click 24 10", "wait 2");
		// The chest adds 100 to the 10 gold already taken, giving 110.
		Assert.Equal(110, Hero.gold);
		Life.life = 90;
		Assert.Contains("sound cure", Run("click 28 10", "wait 2"));
		Assert.Equal(100, Life.life);
		Assert.Null(GameObject.Find("Life"));
	}

	[Fact]
	public void DoorsOpenOnlyWithAKey(){
		StartGame();
		Assert.Contains("sound no keys", Run("click 30 30", "wait 1"));
		// Without a key the door is refused and the hero stays at the start.
		Assert.Equal(new Vector3(10, 0, 10), Hero.transform.position);
		Run("click 12 10", "click 30 30");
		Assert.Contains("sound door opens", Run("wait 8"));
		Assert.Null(GameObject.Find("door"));
		Assert.Equal(0, Hero.keys);
	}

	[Fact]
	public void AnArrowKillsAnEnemy(){
		StartGame();
		Run("click 40 10", "wait 8");
		string shot = Click(Enemy);
		Assert.Contains("sound bow", shot);
		Assert.Equal("attack cursor", Engine.Cursor);
		Assert.Contains("arrow(Clone)", Engine.Objects.Select(g => g.name));
		// No second bow sound while the first arrow is still in flight.
		Assert.DoesNotContain("sound bow", Click(Enemy));
		GameObject enemy = Enemy;
		Assert.Contains("sound enemy death", Run("wait 1.5"));
		Assert.Equal(0, enemy.GetComponent<Health>().life);
		Assert.True(enemy.GetComponent<Animation>().IsPlaying("die"));
		Assert.NotNull(GameObject.Find("bones(Clone)"));
		Assert.NotNull(GameObject.Find("hit sparks(Clone)"));
		Run("wait 2");
		Assert.DoesNotContain(enemy, Engine.Objects);
	}

	[Fact]
	public void GeneratorsSpawnEnemiesThatStrikeTheHero(){
		StartGame();
		Run("wait 1");
		// The generator at (60,0,55) places its first enemy within one unit of itself.
		Assert.InRange(Vector3.Distance(new Vector3(60, 0, 55), Enemy.transform.position), 0, 1);
		Run("click 40 10", "wait 11");
		Assert.Equal(2, Engine.Objects.Count(g => g.name == "enemy(Clone)"));
		string fight = Run("wait 12");
		Assert.Contains("sound hero hit", fight);
		// Every hit takes a multiple of 10, so life stays on a multiple of 10.
		Assert.Equal(0, Life.life % 10);
		Assert.InRange(Life.life, 0, 90);
		Assert.Equal(2, Engine.Objects.Count(g => g.name == "enemy(Clone)"));
	}

	[Fact]
	public void DeathLeadsToGameOverAndItsButtons(){
		StartGame();
		Run("click 12 10");
		Life.doHit(100);
		Run("wait 1");
		Assert.True(Hero.animation.IsPlaying("die"));
		Assert.Contains("load Gameover", Run("wait 1.1"));
		Assert.Contains("load level0", Run("click 500 280", "wait 1.1"));
		Assert.Equal(100, Life.life);
		Assert.Equal(0, Hero.keys);
		Life.doHit(100);
		Run("wait 2.1");
		Assert.Contains("load MainMenu", Run("click 500 330"));
		Application.LoadLevel("Gameover");
		Run("wait 0.1");
		// On the Gameover scene the button at 500,380 quits, so Run returns false.
		Assert.False(session.Run("click 500 380"));
	}

	[Fact]
	public void ExitsMoveWithinALevelOrLoadTheNext(){
		StartGame();
		Run("click 12 10");
		// The exit at 50,10 moves the hero inside the level without loading anything.
		Assert.DoesNotContain("load", Run("click 50 10", "wait 11"));
		Assert.Equal(new Vector3(40, 0, 40), Hero.transform.position);
		Assert.False(Hero.moving);
		Assert.Contains("load level1", Run("click 90 90", "wait 20"));
		Assert.Equal(1, Data.keys);
		Assert.Equal(1, Data.currentLevel);
		Assert.DoesNotContain("load", Run("click 50 10", "wait 11"));
		Assert.Equal(new Vector3(40, 0, 40), Hero.transform.position);
		// goingToLevel 4 leads to the Ending scene instead of a level.
		Data.goingToLevel = 4;
		Exit.GoToLevel();
		Run("wait 0.1");
		Assert.Equal("Ending", Engine.Scene);
		Assert.Contains(Engine.Drawn, d => d.StartsWith("label \"YOU WIN!\""));
		Assert.Contains("load MainMenu", Run("click 500 280"));
	}

	[Fact]
	public void HudShowsLifeKeysAndGold(){
		StartGame();
		// Keys are padded to two digits and gold to six.
		Assert.Contains(Engine.Drawn, d => d.StartsWith("label \"00\""));
		Assert.Contains(Engine.Drawn, d => d.StartsWith("label \"000000\""));
		Life.life = 30;
		Run("click 12 10");
		// With life 30 the bar is drawn 60 wide at 50,10.
		Assert.Contains("texture full life bar (50, 10, 60, 20)", Engine.Drawn);
		Assert.Contains(Engine.Drawn, d => d.StartsWith("label \"01\""));
	}

	[Fact]
	public void HoverHighlightsNamesAndSetsTheCursor(){
		StartGame();
		Run("wait 1");
		GameObject gold = GameObject.Find("Gold");
		Run("hover 20 10");
		Assert.Equal("selection", gold.renderer.material.shader.name);
		Assert.Contains(Engine.Drawn, d => d.StartsWith("label \"Gold\""));
		Assert.Equal("action cursor 1", Engine.Cursor);
		// After 0.3 seconds the hover cursor switches to its second frame.
		Assert.Contains("cursor action cursor 2", Run("wait 0.3"));
		Run("hover 70 10");
		Assert.Null(gold.renderer.material.shader);
		Assert.Equal("cursor", Engine.Cursor);
		Assert.DoesNotContain(Engine.Drawn, d => d.StartsWith("label \"Gold\""));
		GameObject.Find("Chest").GetComponent<Selectable>().useShader = false;
		Run("hover 24 10");
		Assert.Equal(Color.red, GameObject.Find("Chest").renderer.material.color);
		Click(Enemy);
		Assert.Equal("attack cursor", Engine.Cursor);
	}

	[Fact]
	public void CameraFollowsAndZoomsWithinLimits(){
		StartGame();
		Run("click 20 14", "wait 5");
		// Following the hero at (20,0,14), the camera keeps the same 20 up and 10 back offset.
		Assert.Equal(new Vector3(20, 20, 4), GameObject.Find("Camera").transform.position);
		Run("scroll 1", "wait 3");
		// Scrolling in lowers the field of view to 40, and scrolling out by 2 stops at 60.
		Assert.Equal(40, GameObject.Find("Camera").GetComponent<Camera>().fieldOfView, 1);
		Run("scroll -2", "wait 3");
		Assert.Equal(60, GameObject.Find("Camera").GetComponent<Camera>().fieldOfView, 1);
	}

	// The rules the jobs rest on.

	[Fact]
	public void HitsAreFlooredAndIgnoredWhenInvulnerableOrDeadAndTheDeadDoNotHeal(){
		StartGame();
		Health h = Life;
		// A hit of 30 is ignored while the flag is set.
		h.invunerable = true;
		h.doHit(30);
		Assert.Equal(100, h.life);
		h.invunerable = false;
		// A hit of 130 on 100 life floors at 0 instead of going negative.
		h.doHit(130);
		Assert.Equal(0, h.life);
		Run("wait 0.1");
		// Once dead, neither the hit of 10 nor the cure of 15 changes the 50 set directly.
		h.life = 50;
		h.doHit(10);
		h.CureMe(15);
		Assert.Equal(50, h.life);
	}

	[Fact]
	public void FadeOutCallsItsDelegateOnceAtTheEnd(){
		// The delegate has not fired after 0.9 seconds and has fired exactly once by 2.9.
		int calls = 0;
		FadeOut.DoFadeOut(() => calls++);
		Run("wait 0.9");
		Assert.Equal(0, calls);
		Run("wait 2");
		Assert.Equal(1, calls);
	}
}
