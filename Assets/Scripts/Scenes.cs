/*
 * Turns a scene name into a tree of GameObjects with their components and cross-references,
 * standing in for loading a scene file. Make creates each object at a world position, with an
 * optional parent and tag. Button gives an object unpressed and pressed sprites through
 * ButtonControlState. BuildGame wires objects to each other by field: the bird's PlayerBehaviour
 * holds the light, title, tap hint and UI, each gap holds the UI, and the UI's GameManager holds
 * the game-over panel.
 */
using UnityEngine;

/// <summary>
/// Builds the Menu and Game scenes, as the Unity scene files did, for Application.LoadLevel. Art and
/// sounds are blank placeholders that carry only a name.
/// </summary>
public static class Scenes
{
	public static void Build(string name)
	{
		// Any name other than "Menu" or "Game" builds nothing, which leaves the scene empty.
		if (name == "Menu")
		{
			GameObject logo = Make("Logo", 0, 0);
			logo.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "logo" };
			logo.AddComponent<SceneLoader>().sceneName = "Game";
		}
		else if (name == "Game")
		{
			BuildGame();
		}
	}

	static void BuildGame()
	{
		GameObject background = Make("Background", 0, 0, null, "Parrallax");
		background.AddComponent<MeshRenderer>();
		background.AddComponent<Parallax>().speed = 0.1f;
		background.AddComponent<FitToScreen>();
		Light light = Make("Light", 0, 0).AddComponent<Light>();
		GameObject appName = Make("AppName", 0, 4);
		GameObject tapPlay = Make("TapPlay", 0, -2);
		tapPlay.AddComponent<StartButtonJS>();

		GameObject panel = Make("GameOverPanel", 0.06f, -20);
		FinalScore finalScore = panel.AddComponent<FinalScore>();
		// Make sets the position before the parent, so these coordinates are world ones. The score
		// text sits 1 above the panel, the best-score text is level with it, and Restart is 1.5
		// below it. They all follow the panel because Transform's position setter shifts its
		// children.
		finalScore.scoreGB = Make("ScoreText", 0.06f, -19, panel);
		finalScore.scoreGB.AddComponent<TextMesh>();
		finalScore.bestScoreGB = Make("BestScoreText", 0.06f, -20, panel);
		finalScore.bestScoreGB.AddComponent<TextMesh>();
		Button(Make("Restart", 0.06f, -21.5f, panel), "restart").AddComponent<RestartGame>();

		GameObject ui = Make("UI", 0, 0);
		GameManager manager = ui.AddComponent<GameManager>();
		manager.style = new GUIStyle();
		manager.font = new Font { name = "font" };
		manager.gameOverObject = panel;
		ui.AddComponent<AudioSource>().clip = new AudioClip { name = "die" };

		GameObject bird = Make("Bird", -8, 0);
		bird.AddComponent<Rigidbody2D>();
		bird.AddComponent<Animator>();
		bird.AddComponent<AudioSource>().clip = new AudioClip { name = "flap" };
		bird.AddComponent<BoxCollider2D>().size = new Vector2(1, 0.8f);
		PlayerBehaviour player = bird.AddComponent<PlayerBehaviour>();
		player.light1 = light;
		player.appname = appName;
		player.tapPlay = tapPlay;
		player.gbUI = ui;
		Button(Make("Start", 0, -4), "start").AddComponent<StartButton>().bird = bird;

		// Three pipe pairs 9 apart; one past x -26 comes back at x 1. Each gap sits 2 above its pair.
		for (int i = 0; i < 3; i++)
		{
			GameObject pair = Make("Pipes" + i, 10 + 9 * i, 0, null, "Parrallax");
			pair.AddComponent<PipeParallax>().Yoffset = 1;
			for (int side = -1; side <= 1; side += 2)
			{
				// Side -1 puts the bottom pipe at y -5 and side 1 puts the top pipe at y 9. Being
				// 10 tall, they span -10 to 0 and 4 to 14, which leaves an opening from 0 to 4
				// whose middle is the gap at y 2.
				GameObject pipe = Make((side > 0 ? "TopPipe" : "BottomPipe") + i, 10 + 9 * i, 2 + 7 * side, pair);
				pipe.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 10);
				pipe.AddComponent<Pipe>();
			}
			GameObject gap = Make("Gap" + i, 10 + 9 * i, 2, pair, "Point");
			// At 0.2 wide and 4 tall, the trigger fills the whole height of the opening between
			// the two pipes but only a thin slice of its width.
			gap.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 4);
			gap.AddComponent<point>().UIObject = ui;
		}
	}

	static GameObject Make(string name, float x, float y, GameObject parent = null, string tag = "Untagged")
	{
		GameObject gameObject = new GameObject(name) { tag = tag };
		gameObject.transform.position = new Vector3(x, y, 0);
		// With no parent the object stays at the root, because a null parent assigns nothing.
		gameObject.transform.parent = parent?.transform;
		return gameObject;
	}

	static GameObject Button(GameObject button, string sprite)
	{
		ButtonControlState state = button.AddComponent<ButtonControlState>();
		state.defaultButton = new Sprite { name = sprite };
		state.defaultButtonPressed = new Sprite { name = sprite + "Pressed" };
		// This needs a SpriteRenderer already on the object, and neither Make nor Button adds one,
		// so it comes from adding ButtonControlState.
		button.GetComponent<SpriteRenderer>().sprite = state.defaultButton;
		return button;
	}
}
