/*
 * Only writes a debug log line when its collider is clicked.
 */
using System;
using UnityEngine;

[Serializable]
public class StartButtonJS : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnMouseDown()
	{
		Debug.Log("SDDS");
	}
}
