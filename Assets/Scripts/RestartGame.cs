/*
 * Reloads the scene named "Game" when the object's collider is clicked.
 */
using System;
using UnityEngine;

[Serializable]
public class RestartGame : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void OnMouseDown()
	{
		Application.LoadLevel("Game");
	}
}
