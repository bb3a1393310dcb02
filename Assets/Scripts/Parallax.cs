/*
 * Scrolls the texture sideways by Time.time times speed. EndParallax stops the updates, so the
 * offset freezes instead of snapping back to zero.
 */
using UnityEngine;
using System;

[Serializable]
public class Parallax : MonoBehaviour
{
	public float speed;

	private bool isGameEnded;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (!isGameEnded)
		{
			renderer.material.mainTextureOffset = new Vector2(Time.time*speed, 0);
		}
	}

	public virtual void EndParallax()
	{
		speed = 0 ;
		isGameEnded = true ;
	}

	public virtual void StartObstacleParallax()
	{
	}
}
