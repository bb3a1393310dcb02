using UnityEngine;
using System;

[Serializable]
public class PipeParallax : MonoBehaviour
{
	public float Yoffset;

	private bool isGameEnded;

	public virtual void Start()
	{
		// y is picked between -2.1 and 2.1.
		float y = UnityEngine.Random.Range(2.1f, -2.1f);
		Vector3 vector = transform.position;
		float num = y;
		vector.y = num;
		Vector3 vector2 = vector;
		transform.position = vector2;
	}

	public virtual void Update()
	{
		// Here the flag means moving. StartObstacleParallax sets it and EndParallax clears it.
		if (isGameEnded)
		{
			// Moves 0.09 units per frame, so the speed follows the frame rate.
			float x = transform.position.x - 0.09f;
			Vector3 vector = transform.position;
			float num = x;
			vector.x = num;
			Vector3 vector2 = vector;
			transform.position = vector2;
			// Past x -26 it wraps to x = Yoffset with a new y between -6.1 and 2.1.
			if (transform.position.x < -26)
			{
				float num2 = Yoffset;
				Vector3 vector3 = transform.position;
				float num3 = num2;
				vector3.x = num3;
				Vector3 vector4 =  vector3;
				transform.position = vector4;
				float y = UnityEngine.Random.Range(2.1f, -6.1f);
				Vector3 vector5 = transform.position;
				float num4 = y;
				vector5.y = num4;
				Vector3 vector6 = vector5;
				transform.position = vector6;
			}
		}
	}

	public virtual void EndParallax()
	{
		isGameEnded = false;
	}

	public virtual void StartObstacleParallax()
	{
		isGameEnded = true;
	}
}
