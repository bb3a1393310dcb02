// The host: loads "Menu", then runs one command a line from standard input (see README) until the
// input ends or the game quits.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Engine.Load("Menu");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			// Two empty words are appended so that word[1] and word[2] can be read for short
			// commands: "tap" becomes "tap", "", "".
			string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append("").Append("").ToArray();
			// Only "mouse" uses this: "mouse Down Start" sends OnMouseDown to the object named
			// Start during one frame.
			GameObject target = Engine.Find(word[2]);
			// "wait 1.5" runs Math.Round(1.5 × 60) = 90 frames of 1/60 s, and stops early if the
			// game quits.
			if (word[0] == "wait" && float.TryParse(word[1], out float seconds))
			{
				Engine.Run(seconds);
			}
			else if (word[0] == "tap")
			{
				Engine.Press(KeyCode.Space);
			}
			else if (word[0] == "key" && Enum.TryParse(word[1], out KeyCode key))
			{
				Engine.Press(key);
			}
			else if (word[0] == "mouse" && target != null)
			{
				Engine.Mouse(word[1], target);
			}
			else if (word[0] == "show")
			{
				Show();
			}
			else if (word[0] != "")
			{
				// This is also reached by a number or key name that does not parse, or by a mouse
				// target that names no object.
				Console.WriteLine("unknown command or object: " + line);
			}
		}
	}

	static void Show()
	{
		foreach (GameObject o in Engine.objects.Where(o => o.hideFlags == HideFlags.None))
		{
			Transform t = o.transform;
			Console.WriteLine(o.name + " at " + t.position + ", rotation " + t.rotation.eulerAngles.z + ", scale " + t.localScale
				+ (o.GetComponent<TextMesh>() is TextMesh text ? ", text '" + text.text + "'" : "")
				+ (o.GetComponent<SpriteRenderer>() is SpriteRenderer sprite ? ", sprite " + sprite.sprite?.name : "")
				+ (o.GetComponent<Light>() is Light light ? ", light on: " + light.enabled : "")
				+ (o.GetComponent<Animator>() is Animator animator ? ", animator " + string.Join(" ", animator.flags) : "")
				+ (o.renderer is MeshRenderer mesh ? ", texture offset " + (Vector3)mesh.material.mainTextureOffset : ""));
		}
		// Frame clears the labels before each OnGUI pass, so these are only the last frame's
		// labels.
		foreach (var label in GUI.labels)
		{
			Console.WriteLine("label '" + label.text + "' at (" + label.rect.x + ", " + label.rect.y + "), font size " + label.fontSize);
		}
	}
}
