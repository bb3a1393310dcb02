/*
 * Tracks the running score, draws it during play and runs the end of the round. updateScore,
 * enableScore, dieSound and GameOver are called by name through SendMessage. GameOver hands the
 * score to gameOverObject's UpdateScoreWith, hides the live score, waits 0.2 s, then slides that
 * object to (0.06, 5) over 2.5 s.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;

[Serializable]
public class GameManager : MonoBehaviour
{
	private int score;

	public bool shouldShowScore;

	public bool isGameOver;

	public GUIStyle style;

	public Font font;

	public Texture gbTex;

	public Texture tryAgainBtnTex;

	public GameObject gameOverObject;

	public virtual void Start()
	{
		score = 0;
	}

	public virtual void Update()
	{
	}

	public virtual void updateScore()
	{
		score++;
		// A separate high score under "Score", not the "PlayerBestScore" key the final screen
		// shows.
		if (PlayerPrefs.GetInt("Score") < score)
		{
			PlayerPrefs.SetInt("Score", score);
		}
	}

	public virtual void enableScore()
	{
		shouldShowScore = true;
	}

	public virtual void dieSound()
	{
		audio.Play();
	}

	public virtual IEnumerator GameOver()
	{
		Debug.Log("hey");
		gameOverObject.SendMessage("UpdateScoreWith", score);
		shouldShowScore = false;
		// 0.06 is center
		// 5 is the view how much show
		yield return new WaitForSeconds(0.2f);
		iTween.MoveTo(gameOverObject, new Vector2(0.06f, 5), 2.5f);
	}

	public virtual void OnGUI()
	{
		GUI.backgroundColor = Color.clear;
		if (shouldShowScore == true)
		{
			Color color = new Vector4(0.12156863f, 0.23921569f, 0.33333334f, 1f);
			style.normal.textColor = color;
			style.fontSize = (int)(Screen.height * 0.078f);
			style.font = font;
			GUI.Label(new Rect((Screen.width * 0.49f), (Screen.height * 0.102f), 100, 150), RuntimeServices.op_Addition(string.Empty, score), style);
		}
	}
}
