/*
 * Shows the end-of-round score on two text meshes and keeps the best score in PlayerPrefs under
 * "PlayerBestScore". UpdateScoreWith stores any new best before calling DisplayScore, which reads
 * the key back.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class FinalScore : MonoBehaviour
{
	public GameObject scoreGB;

	public GameObject bestScoreGB;

	public virtual void UpdateScoreWith(int val)
	{
		int scoredata = PlayerPrefs.GetInt("PlayerBestScore");
		// A tie also rewrites the key, and with no saved key GetInt gives 0, so the first score is
		// always stored.
		if (val >= scoredata)
		{
			PlayerPrefs.SetInt("PlayerBestScore", val);
			DisplayScore(val);
		}
		else
		{
			DisplayScore(val);
		}
	}

	public virtual void DisplayScore(int val)
	{
		TextMesh textMesh = (TextMesh)scoreGB.GetComponent(typeof(TextMesh));
		TextMesh textMesh2 = (TextMesh)bestScoreGB.GetComponent(typeof(TextMesh));
		textMesh.text = RuntimeServices.op_Addition("Score               :  ", val);
		textMesh2.text = RuntimeServices.op_Addition("Best Score   :  ", PlayerPrefs.GetInt("PlayerBestScore"));
	}
}
