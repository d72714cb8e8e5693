/*
 * Drives the example's scenes frame by frame through Engine and checks the game's rules by the
 * positions, counts, labels and states that result. The static constructor registers the scenes
 * once. Each test starts from Load, which first resets the time scale and physics step that an
 * earlier test may have changed, or from Empty. Place copies a prefab into the running scene, and
 * Run holds the same keys for a number of frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes through the engine stand-in: one test a job of the game, then the rules they rest on.
/// </summary>
public class GameTests {
	static GameTests() => Scenes.Register();

	static GameObject Tank => GameObject.Find("PlayerCharacter");
	static Player Player => Tank.GetComponent<Player>();
	static GameObject Lion => GameObject.Find("AntLion");
	static GameWorld World => GameObject.Find("GameWorld").GetComponent<GameWorld>();

	static void Load(string scene) {
		Time.timeScale = 1;
		Time.fixedDeltaTime = 1f / 60;
		Engine.Load(scene);
	}

	/// <summary>GameScreen with an empty level (zero height spawns nothing) and the ant lion far below.</summary>
	static void Empty() {
		Load("GameScreen");
		// Both changes come before the first Frame, which runs each new behaviour's Start.
		World.top = World.bottom;
		Lion.transform.position = new Vector3(0, -1000, 0);
		Engine.Frame();
	}

	static GameObject Place(GameObject prefab, float x, float y) => GameObject.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);

	static void Run(int frames, params string[] keys) {
		for(int i = 0; i < frames; i++) {
			Engine.Frame(keys);
		}
	}

	/// <summary>
	/// The lion's collider now sits on the tank's, so the frame's physics step sends both an enter
	/// message.
	/// </summary>
	static void HitByTheAntLion() {
		Lion.transform.position = Tank.transform.position;
		Engine.Frame();
	}

	static int Count(string tag) => Engine.objects.Count(o => o.tag == tag);
	static int Bombs => Engine.objects.Count(o => o.GetComponent<Bomb>() != null);
	static Text Label(string name) => GameObject.Find(name).GetComponent<Text>();
	static float X(GameObject o) => o.transform.position.x;
	static float Y(GameObject o) => o.transform.position.y;

	[Fact]
	public void StartScreenLoadsTheLevelOfTheArrowHeldAndRestartsTime() {
		foreach(var (key, scene) in new[] { ("left", "GameScreen"), ("up", "DifficultGameScreen"), ("right", "HardGameScreen") }) {
			Time.timeScale = 0;
			Engine.Load("StartScreen");
			Engine.Frame(key);
			Assert.Equal(scene, Engine.scene);
			Assert.Equal(1, Time.timeScale);
		}
	}

	[Fact]
	public void LevelFillsEveryThirdCellOfItsBoundsByItsFillPercent() {
		Load("GameScreen");
		World.ranFillPercent = 100;
		Engine.Frame();
		var cells = Engine.objects.Where(o => o.tag == "Rocks" || o.tag == "Landslides").ToList();
		// Every third unit from -9 to 9 gives 7 columns, and from 0 to 228 gives 77 rows: 539
		// cells at full fill.
		Assert.Equal(7 * 77, cells.Count);
		Assert.All(cells, c => Assert.True((X(c) + 9) % 3 == 0 && Y(c) % 3 == 0 && Y(c) < 230));
		Assert.True(Count("Rocks") > Count("Landslides") && Count("Landslides") > 0);
		Assert.Equal(0, Count("ScoreUp") + Count("SpeedUp"));

		Load("GameScreen");
		World.ranFillPercent = 0;
		Engine.Frame();
		Assert.Equal(0, Count("Rocks") + Count("Landslides"));
		Assert.True(Count("ScoreUp") + Count("SpeedUp") > 0);
	}

	[Fact]
	public void ArrowsDriveTheTankOneWayAStepTillAWallAndLandslidesAndSandPullItDown() {
		Empty();
		Run(60, "up", "right");
		// Up and right held together move the tank up only, as X stays 0; one frame of up then
		// moves it 0.1, and 20 idle frames bring it to rest.
		Assert.Equal(0, X(Tank));
		float y = Y(Tank);
		Engine.Frame("up");
		Assert.Equal(0.1f, Y(Tank) - y, 3);
		Run(20);
		Assert.Equal(Vector2.zero, Player.getVel());
		Run(200, "right");
		// The right wall's left edge is at 10.5 and the tank is 1 wide, so their colliders overlap
		// once X passes 10; the tank stops within that half unit.
		Assert.InRange(X(Tank), 10, 10.5f);

		var landslide = Place(World.landslidePrefab, X(Tank), Y(Tank) + 1.5f);
		Run(120, "up");
		Assert.True(Y(Tank) < Y(landslide) - 0.9f);

		y = Y(Tank);
		Place(Lion.GetComponent<AntLion>().sandAttack, X(Tank), y);
		Run(10);
		Assert.True(Y(Tank) < y - 0.5f);
	}

	[Fact]
	public void TheTankPushesFreeRocksButIsBlockedByARockAgainstAWallOrRock() {
		Empty();
		var rock = Place(World.rockPrefab, 2, -5);
		Run(60, "right");
		Assert.True(X(rock) > 4 && X(Tank) < X(rock));

		Empty();
		rock = Place(World.rockPrefab, 8.5f, -5);
		Run(300, "right");
		Assert.InRange(X(rock), 9, 10);
		Assert.True(X(Tank) < X(rock) && Player.getVel() == Vector2.zero);

		Empty();
		rock = Place(World.rockPrefab, 2, -5);
		var other = Place(World.rockPrefab, 4, -5);
		Run(300, "right");
		Assert.Equal(4, X(other));
		Assert.True(X(rock) < 3 && X(Tank) < X(rock) && Player.getVel() == Vector2.zero);

		Place(World.landslidePrefab, 0, 5);
		rock = Place(World.rockPrefab, 0, 5.5f);
		Run(10);
		Assert.True(Y(rock) < 4);
	}

	[Fact]
	public void SpaceDropsABombThatExplodesInFiveAndBreaksRocks() {
		Empty();
		var rock = Place(World.rockPrefab, 0, -3);
		Engine.Frame("space");
		Assert.Equal(1, Bombs);
		Assert.Equal(2, Player.bombCount);
		Assert.Equal("Bombs: 2", Player.displayBombText.text);
		// The bomb's timer of 90, set in Scenes, keeps it for the drop frame and 90 more; it goes
		// on the next, leaving five explosions that last under 62 frames.
		Run(90);
		Assert.Equal(1, Bombs);
		Engine.Frame();
		Assert.Equal(0, Bombs);
		Assert.Equal(5, Count("Explosion"));
		Assert.DoesNotContain(rock, Engine.objects);
		Run(61);
		Assert.Equal(0, Count("Explosion"));

		// At Unity's 0.02 s step the first frame after a step runs none; a press there drops its bomb on the next step.
		Empty();
		// With 1/60 s added a frame, the first frame holds 0.0167 s, under 0.02, and runs no step;
		// the second reaches 0.0333 and runs one, keeping 0.0133.
		Time.fixedDeltaTime = 0.02f;
		Engine.Frame("space");
		Engine.Frame();
		Assert.Equal(1, Bombs);
	}

	[Fact]
	public void PickupsGiveScoreBombsAndSpeedTillItsTop() {
		Empty();
		Place(World.eggsPrefab, 0, -5);
		Place(World.rockPrefab.GetComponent<Rock>().bombDrop, 0, -5);
		Place(World.speedUpPrefab, 0, -5);
		Engine.Frame();
		Assert.Equal("500", Player.getScore());
		Assert.Equal("Score: 500", Player.displayScore.text);
		Assert.Equal(4, Player.bombCount);
		Assert.Equal(0.52f, Player.speedConstant, 3);
		Assert.Equal(0, Count("ScoreUp") + Count("BombPickUp") + Count("SpeedUp"));

		for(int i = 0; i < 11; i++) {
			Place(World.speedUpPrefab, 0, -5);
			Run(2);
		}
		// 0.5 plus ten times 0.02 is still a little below 0.7 in floats, so one more raise comes first.
		Assert.Equal(0.72f, Player.speedConstant, 3);
		Assert.Equal("600", Player.getScore());
	}

	[Fact]
	public void TheAntLionRisesFollowsTurnsAndThrowsSandWhereTheTankWas() {
		Load("GameScreen");
		World.top = World.bottom;
		// With the timer at 29, the 29 frames up to the next lone Frame pass with no sand, and the
		// 30th throws it.
		Lion.GetComponent<AntLion>().throwTimer = 29;
		Engine.Frame();
		float y = Y(Lion);
		Run(20, "right");
		Assert.True(Y(Lion) > y && X(Lion) > 0);
		Assert.InRange(Lion.transform.eulerAngles.z, -90, 0);
		Assert.False(Lion.GetComponent<SpriteRenderer>().flipY);
		Run(8);
		Assert.Equal(0, Count("Danger"));
		Engine.Frame();
		var sand = Engine.objects.Single(o => o.tag == "Danger");
		float tankX = X(Tank), tankY = Y(Tank);
		for(int i = 0; i < 300 && Y(sand) < tankY; i++) {
			Engine.Frame();
		}
		Assert.Equal(tankX, X(sand), 1);
		Assert.InRange(Y(sand), tankY, tankY + 0.15f);
		Run(20);
		Assert.Contains(sand, Engine.objects);
		Engine.Frame();
		Assert.DoesNotContain(sand, Engine.objects);
	}

	[Fact]
	public void AHitThrowsTheTankUpAndDropsABombThenIsIgnoredForAWhileAndLosesWithNoneLeft() {
		Empty();
		HitByTheAntLion();
		Assert.Equal(2, Player.bombCount);
		Assert.Equal(Tank.transform.position, Engine.objects.Single(o => o.GetComponent<Bomb>() != null).transform.position);
		Assert.True(Player.getVel().y > 0);

		Run(50);
		Player.bombCount = 0;
		// The second hit, 51 frames after the first, is ignored even with no bombs, so the state
		// stays 0; the third, 51 frames later still, loses and gives state 2.
		HitByTheAntLion();
		Assert.Equal(0, Player.getState());
		Run(50);
		HitByTheAntLion();
		Assert.Equal(2, Player.getState());
		Assert.Equal(new Vector3(0, -150, 0), Tank.transform.position);
		Assert.False(Tank.GetComponent<SpriteRenderer>().enabled);
	}

	[Fact]
	public void PassingY230WinsAndShowsTheWinText() {
		Empty();
		// At 0.1 a frame, 2400 frames of up take the tank from -5 to 235, past the top of 230.
		Run(2400, "up");
		Assert.Equal(1, Player.getState());
		Assert.Equal(new Vector3(0, -100, 0), Tank.transform.position);
		Assert.True(Label("WinText").enabled);
		Assert.False(Label("LoseText").enabled || Label("BombText").enabled || Label("ScoreText").enabled);
	}

	[Fact]
	public void ALossStopsTimeShowsTheEndTextsAndSpaceRestarts() {
		Empty();
		Player.bombCount = 0;
		HitByTheAntLion();
		Assert.Equal(0, Time.timeScale);
		Assert.True(Label("LoseText").enabled && Label("RestartText").enabled && Label("DisplayScoreText").enabled);
		Assert.False(Label("WinText").enabled);
		Assert.Equal("Your Score: 0", Label("DisplayScoreText").text);
		Run(5);
		// Time scale 0 adds no time, so no physics step runs and the tank stays where the loss put
		// it.
		Assert.Equal(-150, Y(Tank));
		Engine.Frame("space");
		Assert.Equal("StartScreen", Engine.scene);
	}

	[Fact]
	public void QuitScreenSpaceReturnsToTheStartScreen() {
		Load("QuitScreen");
		Engine.Frame();
		Engine.Frame("space");
		Assert.Equal("StartScreen", Engine.scene);
	}

	[Fact]
	public void TheBackgroundTileJumps30AheadOfTheTankEitherWay() {
		Empty();
		var tile = Tank.GetComponent<Background>().reference;
		Run(360, "up");
		Assert.InRange(tile.position.y, 60, 60.2f);
		Assert.Equal(7, tile.position.z);
		// Placed 30.5 above the tank, more than 30 ahead, the tile jumps on the next frame to 30
		// below it.
		tile.position = new Vector3(0, Y(Tank) + 30.5f, 7);
		Engine.Frame();
		Assert.Equal(Y(Tank) - 30, tile.position.y, 3);
	}

	[Fact]
	public void BombsNeedFiveStepsBetweenThemAndOneLeft() {
		Empty();
		Player.bombCount = 10;
		// Presses every other frame at one step a frame come two steps apart, so with five steps
		// needed between bombs they drop on presses 1, 4, 7 and 10: four bombs, all still within
		// their fuse.
		for(int i = 0; i < 10; i++) {
			Engine.Frame("space");
			Engine.Frame();
		}
		Assert.Equal(4, Bombs);
		Player.bombCount = 0;
		Run(6);
		Engine.Frame("space");
		Assert.Equal(4, Bombs);
	}

	[Fact]
	public void TwoRocksTouchedAtOnceBlockTheTank() {
		Empty();
		// At y -5.6 and -4.4, both rocks are 0.6 from the tank's -5, within the 1 that two unit
		// boxes need, so the tank touches both at once.
		Place(World.rockPrefab, 1.5f, -5.6f);
		var blocking = Place(World.rockPrefab, 1.5f, -4.4f);
		Run(100, "right");
		Assert.Equal(1.5f, X(blocking));
		Assert.True(X(Tank) < 1 && Player.getVel() == Vector2.zero);
	}

	[Fact]
	public void TheAntLionPausesWhenTouchedAndSpeedsUpOncePastY100() {
		Empty();
		var hitBox = Lion.GetComponent<AntLionHitBox>();
		Lion.transform.position = new Vector3(0, 100.5f, 0);
		Run(3);
		// Past y 100, the level's 6 is raised by a factor of 1.6 to 9.6, and the later asserts
		// show it is raised only once.
		Assert.Equal(6 * 1.6f, hitBox.speedMult, 3);

		Place(Player.bomb.GetComponent<Bomb>().explosion, 0, Y(Lion));
		// The explosion placed on the lion pauses it: after 100 frames it holds its height for 300
		// more, then rises again.
		Run(100);
		float y = Y(Lion);
		Run(300);
		Assert.Equal(y, Y(Lion), 1);
		Run(100);
		Assert.True(Y(Lion) > y + 1);
		Assert.Equal(6 * 1.6f, hitBox.speedMult, 3);
	}
}
