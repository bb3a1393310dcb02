/*
 * Controls the bird. It hangs weightless until StartGame, then each key or tap press sets an
 * upward velocity, adds a force, tilts it and plays a sound. Update keeps it between y 11 and the
 * floor, and landing on the floor starts Die. Touching any trigger not tagged "Point" during play
 * also starts Die. Die sends EndParallax to every "Parrallax"-tagged object and GameOver to gbUI.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class PlayerBehaviour : MonoBehaviour
{
	public float timeSinceLastCall;

	public bool gameStarted;

	public Light light1;

	private bool birdDied;

	private Animator anim;

	public GameObject appname;

	public GameObject tapPlay;

	public GameObject gbUI;

	public virtual void Start()
	{
		// Gravity stays off until the first flap so the bird hovers on the title screen.
		rigidbody2D.gravityScale = 0;
		anim = (Animator)gameObject.GetComponent(typeof(Animator));
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
		if (!birdDied)
		{
			if (transform.position.y > 11)
			{
				Vector3 vector = transform.position;
				vector.y = 11;
				transform.position = vector;
			}
			// Die sets birdDied before its first wait, so this check starts it only once.
			if (transform.position.y < -5.89f)
			{
				Vector3 vector3 = transform.position;
				vector3.y = -6.39f;
				transform.position = vector3;
				Vector3 vector5 = transform.position;
				vector5.z = -1;
				transform.position = vector5;
				StartCoroutine(Die());
			}
			if (gameStarted)
			{
				timeSinceLastCall += Time.deltaTime;
				// After 0.6 s with no press the bird stops flapping and points straight down.
				// OnTouch resets the timer.
				if (timeSinceLastCall > 0.6f)
				{
					anim.SetBool("isFlying", false);
					transform.rotation = Quaternion.Euler(0, 0, -90);
				}
				// the movement
				if (Input.anyKeyDown)
				{
					rigidbody2D.gravityScale = 3;
					Vector2 vector7 = rigidbody2D.velocity;
					vector7.y = 6.5f;
					rigidbody2D.velocity = vector7;
					anim.SetBool("isFlying", true);
					OnTouch();
				}
				// touch
				if (Input.anyKeyDown)
				{
					audio.Play();
					rigidbody2D.AddForce(Vector2.up*235);
				}
			}
		}
		// This floor clamp also runs after death, so the body keeps resting at y -6.39.
		if (transform.position.y < -5.89f)
		{
			Vector3 vector9 = transform.position;
			vector9.y = -6.39f;
			transform.position = vector9;
			Vector3 vector11 = transform.position;
			vector11.z = -1;
			transform.position = vector11;
		}
	}

	public virtual void StartGame()
	{
		rigidbody2D.gravityScale = 3;
		Vector2 vector = rigidbody2D.velocity;
		vector.y = 6.5f;
		rigidbody2D.velocity = vector;
		anim.SetBool("isFlying", true);
		OnTouch();
		// Obstacles start only on the first call, so later calls act as plain flaps.
		if (!gameStarted)
		{
			StartCoroutine(StartObstacle());
		}
		gameStarted = true;
	}

	public virtual void OnTouch()
	{
		transform.rotation = Quaternion.Euler(0f, 0f, 21f);
		timeSinceLastCall = 0;
	}

	public virtual IEnumerator Died()
	{
		anim.SetBool("OrkyDie", false);
		gameStarted = false;
		birdDied = true;
		yield return new WaitForSeconds(1.5f);
		gbUI.SendMessage("GameOver");
	}

	public virtual IEnumerator Die()
	{
		gbUI.SendMessage("dieSound");
		anim.SetBool("OrkyDie", true);
		// The light is switched off for 0.05 s as a flash before the end messages go out.
		Light light = (Light)light1.GetComponent("Light");
		light.enabled = false;
		birdDied = true;
		yield return new WaitForSeconds(0.05f);
		light.enabled = true;
		SendEndMessage();
		gameStarted = false;
		gbUI.SendMessage("GameOver");
	}

	public virtual void OnTriggerEnter2D(Collider2D other)
	{
		GameObject gameObject = other.gameObject;
		if (gameObject.tag != "Point")
		{
			if (gameStarted)
			{
				StartCoroutine(Die());
			}
		}
	}

	public virtual IEnumerator StartObstacle()
	{
		Destroy(tapPlay);
		iTween.MoveTo(appname, new Vector2(appname.transform.position.x, 12), 2.5f);
		yield return new WaitForSeconds(2.5f);
		Destroy(appname);
		gbUI.SendMessage("enableScore");
		GameObject[] array = GameObject.FindGameObjectsWithTag("Parrallax");
		for (int i = 0; i < array.Length; i++)
		{
			array[i].SendMessage("StartObstacleParallax");
		}
	}

	public virtual void SendEndMessage()
	{
		GameObject[] array = GameObject.FindGameObjectsWithTag("Parrallax");
		for (int i = 0; i < array.Length; i++)
		{
			array[i].SendMessage("EndParallax");
		}
	}
}
