/*
 * On click, sends StartGame to the bird object, then destroys this button.
 */
using UnityEngine;

public class StartButton : MonoBehaviour {
	public GameObject bird;
	void OnMouseDown(){
		bird.SendMessage("StartGame");
		Destroy(gameObject);
	}
}
