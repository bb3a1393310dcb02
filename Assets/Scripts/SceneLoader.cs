/*
 * Loads the scene named by sceneName when the object is clicked, and from Start runs an endlessly
 * looping HOTween sequence that scales the transform up over 6 seconds, then back down over 5.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class SceneLoader : MonoBehaviour {
	public string sceneName;
	void OnMouseDown() {
		Application.LoadLevel(sceneName);
	}

	void Start () {
		AnimateLogo();	
	}

	void AnimateLogo()
	{
		// Loops(-1) repeats the sequence without end, and each appended tween starts after the
		// previous one finishes.
		Sequence mySequence = new Sequence (new SequenceParms().Loops(-1));
		TweenParms opacityParms;
		Color tempColor = gameObject.renderer.material.color;
		opacityParms = new TweenParms()
			.Prop ("color", new Color(tempColor.r, tempColor.b, tempColor.g, 0.4f))
				.Ease (EaseType.EaseInQuart);
		opacityParms = new TweenParms ()
			.Prop ("localScale", new Vector3(1.1f, 1.1f, -2))
				.Ease (EaseType.EaseOutElastic);
		mySequence.Append (HOTween.To (gameObject.transform, 6f, opacityParms));
		opacityParms = new TweenParms ()
			.Prop ("localScale", new Vector3(0.9f, 0.9f, -2))
				.Ease (EaseType.EaseOutElastic);
		mySequence.Append (HOTween.To (gameObject.transform, 5f, opacityParms));	
		mySequence.Play ();
			}
}
