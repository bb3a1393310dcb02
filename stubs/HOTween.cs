// Replacement for HOTween, written from its callers: tweeners ease a Vector3 property, found by
// reflection; a Sequence plays them in turn and loops, driven by a hidden object of the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween
{
	public enum EaseType
	{
		EaseInQuart,
		EaseOutElastic
	}

	public class TweenParms
	{
		internal string property;
		internal Vector3 value;
		internal EaseType ease;

		public TweenParms Prop(string propertyName, object endValue)
		{
			(property, value) = (propertyName, endValue is Vector3 v ? v : default);
			return this;
		}

		public TweenParms Ease(EaseType easeType)
		{
			ease = easeType;
			return this;
		}
	}

	public class SequenceParms
	{
		internal int loops = 1;

		public SequenceParms Loops(int count)
		{
			loops = count;
			return this;
		}
	}

	public static class HOTween
	{
		public static Tweener To(object target, float duration, TweenParms parms) => new Tweener { target = target, duration = duration, parms = parms, property = target.GetType().GetProperty(parms.property) };
	}

	public class Tweener
	{
		internal object target;
		internal float duration;
		internal TweenParms parms;
		internal PropertyInfo property;
		Vector3? from;

		// From the value the property had when this tweener first began.
		internal void Apply(float time)
		{
			from ??= (Vector3)property.GetValue(target);
			property.SetValue(target, from.Value + (parms.value - from.Value) * Easing.Apply(parms.ease, Math.Min(1, time / duration)));
		}
	}

	public class Sequence
	{
		SequenceParms parms;
		List<Tweener> tweeners = new List<Tweener>();
		float elapsed;

		public Sequence(SequenceParms parms) => this.parms = parms;

		public void Append(Tweener tweener) => tweeners.Add(tweener);

		public void Play()
		{
			GameObject driver = new GameObject("HOTween") { hideFlags = HideFlags.HideAndDontSave };
			driver.AddComponent<SequenceDriver>().sequence = this;
		}

		internal void Step(float deltaTime)
		{
			elapsed += deltaTime;
			float total = tweeners.Sum(t => t.duration);
			float time = parms.loops >= 0 && elapsed >= total * parms.loops ? total : elapsed % total;
			foreach (Tweener tweener in tweeners)
			{
				tweener.Apply(time);
				if ((time -= tweener.duration) < 0)
				{
					break;
				}
			}
		}
	}
}

namespace Holoville.HOTween.Core
{
	public static class Easing
	{
		// t runs from 0 to 1; EaseOutElastic overshoots and settles, with a period of 0.3.
		public static float Apply(EaseType ease, float t) => ease == EaseType.EaseInQuart ? t * t * t * t
			: t >= 1 ? 1 : (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3) + 1);
	}

	public class SequenceDriver : MonoBehaviour
	{
		public Sequence sequence;

		void Update() => sequence.Step(Time.deltaTime);
	}
}
