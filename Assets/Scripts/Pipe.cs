/*
 * Logs to the console whenever the object's 3D collider starts a collision.
 */
using UnityEngine;
using System;

[Serializable]
public class Pipe : MonoBehaviour
{
	public virtual void OnCollisionEnter(Collision collision)
	{
		Debug.Log("Collided");
	}
}
