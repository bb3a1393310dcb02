/*
 * Stretches the object at start to the screen's pixel width and height.
 */
using UnityEngine;
using System;

[Serializable]
public class FitToScreen : MonoBehaviour
{
	public virtual void Start()
	{
		transform.localScale = new Vector3(Screen.width, Screen.height, 0);
	}

	public virtual void Update()
	{
	}
}
