/*
 * Sends updateScore to UIObject when a 2D trigger is entered. It then ignores further entries for
 * 1.5 seconds, so one pass scores only once.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class point : MonoBehaviour
{
	public GameObject UIObject;

	private bool check;

	public virtual IEnumerator OnTriggerEnter2D(Collider2D other)
	{
		if (check)
		{
			yield break;
		}
		UIObject.SendMessage("updateScore");
		check = true;
		yield return new WaitForSeconds(1.5f);
		check = false;
	}
}
