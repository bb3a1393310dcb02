/*
 * Moves an obstacle left each frame once StartObstacleParallax switches it on. When it passes x =
 * -26 it wraps back to x = Yoffset at a new random height. EndParallax halts it in place.
 */
using UnityEngine;
using System;

[Serializable]
public class PipeParallax : MonoBehaviour
{
	public float Yoffset;

	private bool isMoving;

	public virtual void Start()
	{
		float y = UnityEngine.Random.Range(2.1f, -2.1f);
		Vector3 vector = transform.position;
		vector.y = y;
		transform.position = vector;
	}

	public virtual void Update()
	{
		if (isMoving)
		{
			// The 0.09 step is per frame and not scaled by deltaTime, so the speed follows the
			// frame rate.
			float x = transform.position.x - 0.09f;
			Vector3 vector = transform.position;
			vector.x = x;
			transform.position = vector;
			if (transform.position.x < -26)
			{
				Vector3 vector3 = transform.position;
				vector3.x = Yoffset;
				transform.position = vector3;
				float y = UnityEngine.Random.Range(2.1f, -6.1f);
				Vector3 vector5 = transform.position;
				vector5.y = y;
				transform.position = vector5;
			}
		}
	}

	public virtual void EndParallax()
	{
		isMoving = false;
	}

	public virtual void StartObstacleParallax()
	{
		isMoving = true;
	}
}
