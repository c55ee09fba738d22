/*
 * Starts a NumAnimator on obj's Y and returns obj for chaining.
 */
using ui.x.raw;

namespace ui.animation
{
	public static class Animator
	{
		public static XObj Animate(this XObj obj, int from, int to, double duration)
		{
			new NumAnimator(obj, from, to, duration);
			return obj;
		}
	}
}
