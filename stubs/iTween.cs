// Replacement for iTween, written from its callers: MoveTo slides an object linearly to a position
// over that many seconds of game time, as a component that removes itself when done.
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	float duration, elapsed;

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		iTween tween = target.AddComponent<iTween>();
		(tween.from, tween.to, tween.duration) = (target.transform.position, position, time);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		transform.position = from + (to - from) * System.Math.Min(1, elapsed / duration);
		if (elapsed >= duration)
		{
			Destroy(this);
		}
	}
}
