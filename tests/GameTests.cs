/*
 * Drives the game frame by frame through Engine and asserts on positions, rotations, animator
 * flags, GUI labels, sprite names, stored prefs and the lines the stub prints. Every test begins
 * from the constructor's state: console output captured in a string, stored prefs cleared, the
 * Game scene loaded and one frame run so that each Start has happened. Helpers read scene state by
 * object name, StartGame clicks the Start button, and Fly steers the bird by tapping. Engine,
 * Console and the prefs file are shared statics, so the tests cannot run in parallel.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each part of play through the scenes as Scenes builds them, then the rules that play rests on.
public class GameTests
{
	StringWriter log = new StringWriter();

	public GameTests()
	{
		// AudioSource.Play, SendMessage and Debug.Log all print in the stub, so this log is how
		// the tests see sounds and messages.
		Console.SetOut(log);
		// DeleteAll also drops the cached dictionary, so scores from an earlier test stay neither
		// in the file nor in memory.
		PlayerPrefs.DeleteAll();
		Engine.Load("Game");
		Engine.Frame(1 / 60f);
	}

	string Log => log.ToString();

	static GameObject Find(string name) => Engine.Find(name);

	static Vector3 At(string name) => Find(name).transform.position;

	static Rigidbody2D Body => Find("Bird").GetComponent<Rigidbody2D>();

	static Animator Bird => Find("Bird").GetComponent<Animator>();

	static string Text(string name) => Find(name).GetComponent<TextMesh>().text;

	static void StartGame() => Engine.Mouse("Down", Find("Start"));

	// Taps whenever the bird is below that height, or with none, below the middle of the next gap.
	static void Fly(float seconds, float height = float.NaN)
	{
		for (int i = 0; i < seconds * 60; i++)
		{
			// Min over (x, y) picks the gap ahead with the smallest x. With the nearest gap at
			// (10, 2), the bird taps whenever it is below 1.1. Press and Frame each run one frame,
			// so every pass of the loop is one frame.
			float y = float.IsNaN(height) ? GameObject.FindGameObjectsWithTag("Point").Select(g => g.transform.position).Where(p => p.x > -9.3f).Min(p => (p.x, p.y)).y - 0.9f : height;
			if (At("Bird").y < y)
			{
				Engine.Press(KeyCode.Space);
			}
			else
			{
				Engine.Frame(1 / 60f);
			}
		}
	}

	[Fact]
	public void MenuLogoPulsesForever()
	{
		Engine.Load("Menu");
		Engine.Run(0.9f);
		Assert.True(Find("Logo").transform.localScale.x > 1.1f);
		Engine.Run(10.1f);
		Assert.Equal(0.9f, Find("Logo").transform.localScale.x, 2);
		Engine.Run(6);
		Assert.Equal(1.1f, Find("Logo").transform.localScale.y, 2);
	}

	[Fact]
	public void MenuLogoLoadsTheGame()
	{
		Engine.Load("Menu");
		Engine.Mouse("Down", Find("Logo"));
		// The scene change happens within the click's frame, so the menu is gone and the game is
		// built before Mouse returns.
		Assert.True(Find("Logo") == null && Find("Bird") != null);
	}

	[Fact]
	public void TitleScreenHoversAndScrolls()
	{
		Engine.Run(1);
		Assert.Equal(0, At("Bird").y);
		// Engine.Load never resets Time.time, so the clock keeps counting across every test that
		// ran before this one, and the expected offset uses that shared clock.
		Assert.Equal(Time.time * 0.1f, Find("Background").renderer.material.mainTextureOffset.x, 4);
		Assert.Equal(1920, Find("Background").transform.localScale.x);
	}

	[Fact]
	public void StartButtonStartsTheGame()
	{
		StartGame();
		Assert.True(Find("Start") == null && Find("TapPlay") == null);
		Fly(1.25f, 0);
		Assert.Equal(8, At("AppName").y, 0);
		Find("Bird").SendMessage("StartGame");
		Assert.Single(Find("AppName").components.OfType<iTween>());
		Fly(1.3f, 0);
		Assert.Null(Find("AppName"));
		Assert.True(GUI.labels.Count == 1 && At("Pipes0").x < 10);
	}

	[Fact]
	public void TapFlapsAndNoTapTiltsDown()
	{
		StartGame();
		Engine.Press(KeyCode.Space);
		Assert.Equal((6.5f, 21f, true), (Body.velocity.y, Find("Bird").transform.rotation.eulerAngles.z, Bird.flags["isFlying"]));
		Assert.Contains("Bird plays flap", Log);
		Engine.Frame(1 / 60f);
		// The next frame adds (235 - 9.81 × 3) / 60 ≈ 3.43, so the velocity goes from 6.5 to about
		// 9.93 through the engine's velocity step with a gravityScale of 3.
		Assert.Equal(6.5f + (235 - 9.81f * 3) / 60, Body.velocity.y, 3);
		Engine.Run(0.6f);
		Assert.Equal((-90f, false), (Find("Bird").transform.rotation.eulerAngles.z, Bird.flags["isFlying"]));
		Find("Bird").transform.position = new Vector3(-8, 20, 0);
		Engine.Frame(1 / 60f);
		Assert.Equal(11, At("Bird").y);
	}

	[Fact]
	public void PipesStartRandomlyMoveAndWrap()
	{
		Assert.InRange(At("Pipes0").y, -2.1f, 2.1f);
		StartGame();
		Fly(2.6f, 0);
		float x = At("Pipes0").x;
		Engine.Frame(1 / 60f);
		// At 60 frames a second, 0.09 a frame is 5.4 a second.
		Assert.Equal(x - 0.09f, At("Pipes0").x, 4);
		Find("Pipes0").transform.position = new Vector3(-25.95f, 0, 0);
		// One more frame moves the pair to -26.04, past -26, so it comes back at x 1 with a new
		// height.
		Engine.Frame(1 / 60f);
		Assert.Equal(1, At("Pipes0").x);
		Assert.InRange(At("Pipes0").y, -6.1f, 2.1f);
	}

	[Fact]
	public void PassingAGapScoresAPoint()
	{
		StartGame();
		Fly(6.5f);
		var label = GUI.labels.Single();
		// On the fixed 1920 by 1080 screen, the label sits at (940.8, 110.16).
		Assert.Equal(("1", 84, 1920 * 0.49f, 1080 * 0.102f), (label.text, label.fontSize, label.rect.x, label.rect.y));
		Assert.Equal(1, PlayerPrefs.GetInt("Score"));
	}

	[Fact]
	public void AGapScoresOncePerPassAndScoreKeepsItsBest()
	{
		Collider2D bird = Find("Bird").GetComponent<Collider2D>();
		Find("Gap0").SendMessage("OnTriggerEnter2D", bird);
		Find("Gap0").SendMessage("OnTriggerEnter2D", bird);
		Engine.Run(1.6f);
		Find("Gap0").SendMessage("OnTriggerEnter2D", bird);
		Engine.Load("Game");
		Find("Gap0").SendMessage("OnTriggerEnter2D", bird);
		// Two entries in one frame count once, and another entry 1.6 s later counts again. The
		// entry after the reload must leave the stored Score at 2.
		Assert.Equal(2, PlayerPrefs.GetInt("Score"));
	}

	[Fact]
	public void HittingAPipeKills()
	{
		StartGame();
		for (int i = 0; i < 600 && !Bird.flags.ContainsKey("OrkyDie"); i++)
		{
			// Each call runs one frame aimed at y 8. That height lies inside the top pipe's span
			// of 4 to 14, shifted by at most 2.1 either way, so the bird meets a pipe.
			Fly(1 / 60f, 8);
		}
		Assert.Contains("Collided", Log);
		Assert.Contains("UI plays die", Log);
		Assert.False(Find("Light").GetComponent<Light>().enabled);
		Engine.Run(0.1f);
		float x = At("Pipes0").x;
		Engine.Run(0.5f);
		Assert.True(Find("Light").GetComponent<Light>().enabled && GUI.labels.Count == 0 && At("Pipes0").x == x);
	}

	[Fact]
	public void TouchingBeforeTheStartDoesNotKill()
	{
		Find("Bird").transform.position = At("TopPipe0");
		Engine.Frame(1 / 60f);
		Assert.Contains("Collided", Log);
		// Before the start, an overlap still logs Collided but sets no animator flag.
		Assert.Empty(Bird.flags);
	}

	[Fact]
	public void FallingToTheFloorKills()
	{
		StartGame();
		Engine.Run(1.5f);
		Assert.Equal(new Vector3(-8, -6.39f, -1), At("Bird"));
		Assert.True(Bird.flags["OrkyDie"]);
		Engine.Run(1);
		Assert.Equal(new Vector3(-8, -6.39f, -1), At("Bird"));
	}

	[Fact]
	public void GameOverPanelShowsScoreAndNewBest()
	{
		StartGame();
		Fly(6.5f);
		Engine.Run(1.5f);
		Assert.Equal("Score               :  1", Text("ScoreText"));
		Assert.Equal("Best Score   :  1", Text("BestScoreText"));
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerBestScore"));
		Engine.Run(2.8f);
		Assert.Equal(5, At("GameOverPanel").y, 3);
	}

	[Fact]
	public void ALowerScoreKeepsTheBest()
	{
		PlayerPrefs.SetInt("PlayerBestScore", 5);
		Find("GameOverPanel").GetComponent<FinalScore>().UpdateScoreWith(3);
		Assert.Equal("Best Score   :  5", Text("BestScoreText"));
		Assert.Equal(5, PlayerPrefs.GetInt("PlayerBestScore"));
	}

	[Fact]
	public void RestartReloadsTheGameAndKeepsTheBest()
	{
		PlayerPrefs.SetInt("PlayerBestScore", 4);
		StartGame();
		Engine.Run(1.5f);
		Engine.Mouse("Down", Find("Restart"));
		Assert.NotNull(Find("Start"));
		Assert.Equal(4, PlayerPrefs.GetInt("PlayerBestScore"));
	}

	[Fact]
	public void ButtonShowsItsPressAndClicks()
	{
		PlayerPrefs.SetInt("gameSound", 1);
		GameObject button = Find("Restart");
		button.SendMessage("OnMouseDown");
		Assert.Equal("restartPressed", button.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Contains("Restart plays Click1", Log);
		button.SendMessage("OnMouseUpAsButton");
		Assert.Equal("restart", button.GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void ButtonSelectionAndDisabledStates()
	{
		GameObject button = new GameObject("Toggle");
		ButtonControlState state = button.AddComponent<ButtonControlState>();
		SpriteRenderer sprite = button.GetComponent<SpriteRenderer>();
		state.defaultButton = new Sprite { name = "off" };
		state.selectedButton = new Sprite { name = "on" };
		state.disabledDefaultButton = new Sprite { name = "disabled" };
		Engine.Frame(1 / 60f);
		button.SendMessage("OnMouseUpAsButton");
		button.SendMessage("OnMouseDown");
		button.SendMessage("OnMouseExit");
		Assert.Equal("on", sprite.sprite.name);
		Assert.True(state.GetSelectedStatus());
		// gameSound stays cleared here, unlike the earlier test that sets it to 1 before expecting
		// Click1, so no sound is logged.
		Assert.DoesNotContain("plays", Log);
		state.SetSelectedStatus(false);
		state.SetDisabled(true);
		button.SendMessage("OnMouseUpAsButton");
		Assert.Equal("disabled", sprite.sprite.name);
		Assert.True(state.GetDisableStatus() && !state.GetSelectedStatus());
	}

	[Fact]
	public void EscapeQuits()
	{
		Engine.Press(KeyCode.Escape);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TapHintOnlyLogs()
	{
		Engine.Mouse("Down", Find("TapPlay"));
		Assert.Contains("SDDS", Log);
		// gravityScale stays 0 before the start, so the click on the hint leaves the bird
		// hovering.
		Assert.True(Find("TapPlay") != null && Body.gravityScale == 0);
	}

	[Fact]
	public void DiedStopsTheGame()
	{
		StartGame();
		Find("Bird").SendMessage("Died");
		Assert.False(Bird.flags["OrkyDie"]);
		Engine.Run(1.6f);
		Assert.Equal("Score               :  0", Text("ScoreText"));
		Engine.Press(KeyCode.Space);
		Assert.DoesNotContain("Bird plays flap", Log);
	}
}
