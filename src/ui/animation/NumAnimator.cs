/*
 * Moves a target's Y linearly from one value to another over duration seconds, updating on each
 * Ticker tick. Once time is up it sets the end value and unsubscribes.
 */
using System;
using ui.scene;
using ui.x.raw;
using UnityEngine;

namespace ui.animation
{
	public class NumAnimator
	{
		public NumAnimator(XObj target, int from, int to, double duration)
		{
			double now = Time.time;
			target.Y.Set(from);
			Action onTick = null;
			onTick = () =>
			{
				var passed = Time.time - now;
				if (passed > duration)
				{
					target.Y.Set(to);
					Ticker.OnTick -= onTick;
					return;
				}
				// Going from 0 to 100 over 2 s gives 25 after 0.5 s.
				target.Y.Set(from + passed / duration * (to - from));
			};
			Ticker.OnTick += onTick;
		}
	}
}
