using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BE
{
	/// <summary>
	/// A number shown in Texts that counts up or down to its target over about half a second of
	/// game time, once Update runs each frame.
	/// </summary>
	public class BENumber
	{
		/// <summary>
		/// VALUE, the only kind: the shown value moves by value toward the target.
		/// </summary>
		public enum IncType
		{
			VALUE,
		}

		const float CountTime = 0.5f;

		private string format;
		private int min;
		private int max;
		private int target;
		private double shown;
		/// <summary>
		/// Units a second, set at each change so the count ends CountTime after it.
		/// </summary>
		private double speed;
		private List<Text> texts = new List<Text>();

		public BENumber(IncType type, string format, int min, int max, int value)
		{
			this.format = format;
			this.min = min;
			this.max = max;
			target = Clamp(value);
			shown = target;
		}

		public void AddUIText(Text text)
		{
			texts.Add(text);
			text.text = ((int)shown).ToString(format);
		}

		public void ChangeTo(int value)
		{
			target = Clamp(value);
			speed = Math.Abs(target - shown) / CountTime;
		}

		public void ChangeDelta(int delta)
		{
			ChangeTo(Clamp((long)target + delta));
		}

		public int Target()
		{
			return target;
		}

		public void Update()
		{
			double step = speed * Time.deltaTime;
			shown = Math.Abs(target - shown) <= step ? target : shown + Math.Sign(target - shown) * step;

			// Texts of an unloaded scene are destroyed and dropped.
			texts.RemoveAll(text => text == null);
			foreach (Text text in texts)
				text.text = ((int)shown).ToString(format);
		}

		private int Clamp(long value)
		{
			return (int)Math.Clamp(value, min, max);
		}
	}
}
