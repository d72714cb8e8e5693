/*
 * Registers a builder for each scene name in Engine.scenes; Engine.Load looks the name up, clears
 * the scene and runs the builder, so Register has to run before any load. The three levels share
 * Level and differ only in the rock fill, the sand throw timer and the hit box speed. Level makes
 * the world and its prefabs, the tank with its bomb and labels, the ant lion given the tank, the
 * walls and the end texts. Every object except the prefabs joins the running scene as it is
 * created.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes that Unity would hold, built in code from the real scripts with their inspector values.
/// </summary>
public static class Scenes {
	public static void Register() {
		Engine.scenes["StartScreen"] = () => new GameObject("MainMenu").AddComponent<MainMenu>();
		Engine.scenes["QuitScreen"] = () => new GameObject("Quit").AddComponent<Quit>();
		// Each level is harder than the one before: more rocks and landslides, and an ant lion that
		// throws sooner and rises faster.
		Engine.scenes["GameScreen"] = () => Level(40, 180, 6);
		Engine.scenes["DifficultGameScreen"] = () => Level(50, 120, 8);
		Engine.scenes["HardGameScreen"] = () => Level(60, 90, 10);
	}

	static void Level(int fillPercent, int throwTimer, float force) {
		var world = new GameObject("GameWorld").AddComponent<GameWorld>();
		world.left = -9;
		world.right = 10;
		world.bottom = 0;
		world.top = 230;
		world.ranFillPercent = fillPercent;
		world.rockPrefab = Body("Rock", "Rocks", inScene: false);
		// Added to the prefab, Rock is copied onto every rock Instantiate makes, and each copy's
		// bombDrop refers to this same pickup prefab.
		world.rockPrefab.AddComponent<Rock>().bombDrop = Body("BombPickUp", "BombPickUp", inScene: false);
		world.landslidePrefab = Body("Landslide", "Landslides", inScene: false);
		world.eggsPrefab = Body("Eggs", "ScoreUp", inScene: false);
		world.speedUpPrefab = Body("SpeedUp", "SpeedUp", inScene: false);

		var tank = Body("PlayerCharacter", "Player", 0, -5).With<Rigidbody2D>().With<SpriteRenderer>();
		var player = tank.AddComponent<Player>();
		player.speedConstant = 0.5f;
		player.bombCount = 3;
		player.displayBombText = Label("BombText", "");
		player.displayScore = Label("ScoreText", "");
		player.walkingAnimation = new[] { new Sprite(), new Sprite() };
		// Built without Body, the bomb prefab has no Collider2D, so its copies take part in no
		// overlaps; its explosion prefab does have one.
		player.bomb = new GameObject("Bomb", false).With<SpriteRenderer>();
		var bomb = player.bomb.AddComponent<Bomb>();
		bomb.timer = 90;
		bomb.explosion = Body("Explosion", "Explosion", inScene: false).With<Explosion>();
		var tile = new GameObject("BackgroundTile");
		tile.transform.position = new Vector3(0, 0, 7);
		tank.AddComponent<Background>().reference = tile.transform;

		var antLion = Body("AntLion", "AntLion", 0, -20).With<SpriteRenderer>();
		antLion.AddComponent<Rigidbody2D>().drag = 2;
		antLion.AddComponent<AntLionHitBox>().speedMult = force;
		var lion = antLion.AddComponent<AntLion>();
		lion.ant = tank;
		lion.sandAttack = Body("Sand", "Danger", inScene: false).With<Sand>();
		lion.throwTimer = throwTimer;
		lion.moveAnimation = new[] { new Sprite(), new Sprite() };

		// Centred at y 115 and 300 high, the side walls span y -35 to 265, past the top of 230;
		// the floor at y -7 spans x -11.5 to 11.5, just below the tank at -5.
		Body("LeftWall", "LeftWall", -11, 115, 1, 300);
		Body("RightWall", "RightWall", 11, 115, 1, 300);
		Body("Wall", "Wall", 0, -7, 23, 1);

		var global = new GameObject("GlobalVariables").AddComponent<GlobalVariables>();
		global.winText = Label("WinText", "You made it out!");
		global.loseText = Label("LoseText", "The ant lion got you.");
		global.displayScoreText = Label("DisplayScoreText", "");
		global.restartText = Label("RestartText", "Press space to restart");
	}

	/// <summary>An object with a collider of this size; a prefab when it is kept out of the scene.</summary>
	static GameObject Body(string name, string tag, float x = 0, float y = 0, float width = 1, float height = 1, bool inScene = true) {
		var body = new GameObject(name, inScene) { tag = tag };
		body.transform.position = new Vector3(x, y, 0);
		body.AddComponent<Collider2D>().size = new Vector2(width, height);
		return body;
	}

	/// <summary>
	/// Returns the object rather than the new component, so several adds chain in one expression.
	/// </summary>
	static GameObject With<T>(this GameObject holder) where T : Component, new() {
		holder.AddComponent<T>();
		return holder;
	}

	static Text Label(string name, string text) {
		var label = new GameObject(name).AddComponent<Text>();
		label.text = text;
		return label;
	}
}
