// Stand-in for DOTween (DG.Tweening): a small working replacement with only the tweens the game
// calls. Each tween moves its value over the frames that the engine stand-in runs.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { OutQuad, OutElastic }

	public delegate T DOGetter<T>();
	public delegate void DOSetter<T>(T value);

	public class Tween
	{
		internal object target;
		internal System.Action<float> apply;
		internal float duration;
		internal float elapsed;
		internal int loops = 1;
		internal Ease ease = Ease.OutQuad;

		public Tween SetLoops(int loops) { this.loops = loops; return this; }
		public Tween SetEase(Ease ease) { this.ease = ease; return this; }

		// Advances the tween; false once it has ended.
		internal bool step(float delta)
		{
			elapsed += delta;
			while (elapsed >= duration)
			{
				if (loops > 0 && --loops == 0)
				{
					apply(1.0f);
					return false;
				}
				elapsed -= duration;
			}
			float t = elapsed / duration;
			if (ease == Ease.OutElastic)
			{
				t = (float)(System.Math.Pow(2.0, -10.0 * t) * System.Math.Sin((t * 10.0 - 0.75) * (2.0 * System.Math.PI / 3.0)) + 1.0);
			}
			else
			{
				t = t * (2.0f - t);
			}
			apply(t);
			return true;
		}
	}

	public static class DOTween
	{
		static List<Tween> tweens = new List<Tween>();

		internal static Tween add(object target, float duration, System.Action<float> apply)
		{
			Tween tween = new Tween { target = target, duration = duration, apply = apply };
			tweens.Add(tween);
			return tween;
		}

		internal static void advance(float delta)
		{
			foreach (Tween tween in tweens.ToArray())
			{
				if (tweens.Contains(tween) && !tween.step(delta)) tweens.Remove(tween);
			}
		}

		// Ends every tween of the target at its end value.
		internal static void complete(object target)
		{
			foreach (Tween tween in tweens.FindAll(t => t.target == target))
			{
				tween.apply(1.0f);
				tweens.Remove(tween);
			}
		}

		public static void KillAll() { tweens.Clear(); }

		public static Tween ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
		{
			float from = getter().a;
			return add(setter, duration, t => { Color c = getter(); c.a = from + (endValue - from) * t; setter(c); });
		}
	}

	public static class ShortcutExtensions
	{
		static Tween to(Transform target, Vector3 from, Vector3 to, float duration, System.Action<Vector3> set)
		{
			return DOTween.add(target, duration, t => set(from + (to - from) * t));
		}

		public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
		{
			// The start position is read when the tween is made, whereas DOTween reads it when the
			// tween starts on a later update.
			return to(target, target.position, endValue, duration, v => target.position = v);
		}

		public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return to(target, target.localScale, endValue, duration, v => target.localScale = v);
		}

		public static Tween DORotate(this Transform target, Vector3 endValue, float duration)
		{
			// DOTween's DORotate turns the world rotation; here the tween sets localRotation.
			return to(target, target.localRotation.eulerAngles, endValue, duration, v => target.localRotation = Quaternion.Euler(v.x, v.y, v.z));
		}

		public static void DOComplete(this Transform target) { DOTween.complete(target); }
	}
}
