// Stand-in for DOTween (a tweening library): sequences of jump and fade tweens that run one
// after another on game time, a frame at a time.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public static class DOTween
	{
		public static Sequence Sequence()
		{
			return new Sequence();
		}
	}

	public class Tween
	{
		readonly UnityEngine.Object target;
		readonly float duration;
		readonly Action begin;
		readonly Action<float> apply;
		TweenCallback onPlay, onComplete;
		float elapsed;
		bool started;

		internal Tween(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
		{
			this.target = target;
			this.duration = duration;
			this.begin = begin;
			this.apply = apply;
		}

		public Tween OnPlay(TweenCallback action)
		{
			onPlay = action;
			return this;
		}

		public Tween OnComplete(TweenCallback action)
		{
			onComplete = action;
			return this;
		}

		/// <summary>
		/// Runs the tween for dt seconds; gives the time left over once it ends, or -1 while it runs.
		/// </summary>
		internal float Advance(float dt)
		{
			if (!started)
			{
				started = true;
				if (target)
					begin();
				if (onPlay != null)
					onPlay();
			}

			// A destroyed target ends the tween without applying it.
			if (!target)
			{
				if (onComplete != null)
					onComplete();
				return dt;
			}

			elapsed += dt;
			if (elapsed < duration)
			{
				apply(elapsed / duration);
				return -1;
			}

			apply(1);
			if (onComplete != null)
				onComplete();
			return elapsed - duration;
		}
	}

	public class Sequence
	{
		readonly List<Tween> tweens = new List<Tween>();
		int current;
		bool playing;

		internal Sequence()
		{
		}

		public Sequence Append(Tween tween)
		{
			tweens.Add(tween);
			return this;
		}

		public Sequence Play()
		{
			if (!playing)
			{
				playing = true;
				Player.Tick += Tick;
			}
			return this;
		}

		void Tick()
		{
			// Time left when a tween ends goes to the next one in the same frame.
			float dt = Time.deltaTime;
			while (current < tweens.Count)
			{
				dt = tweens[current].Advance(dt);
				if (dt < 0)
					return;
				current++;
			}
			Player.Tick -= Tick;
			playing = false;
		}
	}

	public static class ShortcutExtensions
	{
		/// <summary>
		/// Moves the position in a straight line (no jump arc) and ends exactly at endValue.
		/// </summary>
		public static Tween DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
		{
			Vector3 from = default(Vector3);
			return new Tween(target, duration, () => from = target.position,
				t => target.position = t >= 1 ? endValue : Vector3.Lerp(from, endValue, t));
		}

		public static Tween DOFade(this SpriteRenderer target, float endValue, float duration)
		{
			return Fade(target, () => target.color, c => target.color = c, endValue, duration);
		}

		public static Tween DOFade(this Image target, float endValue, float duration)
		{
			return Fade(target, () => target.color, c => target.color = c, endValue, duration);
		}

		static Tween Fade(UnityEngine.Object target, Func<Color> get, Action<Color> set, float endValue, float duration)
		{
			float from = 0;
			return new Tween(target, duration, () => from = get().a, t =>
			{
				Color c = get();
				c.a = from + (endValue - from) * t;
				set(c);
			});
		}
	}

	public class DOTweenAnimation : MonoBehaviour
	{
		internal bool paused;

		public void DOPlay()
		{
			paused = false;
		}

		public void DOPause()
		{
			paused = true;
		}
	}
}
