/*
 * Registry of buttons keyed by tag string, which Runner checks before starting a tagged action.
 * Create overwrites an existing tag, and Destroy ignores a missing one. Find throws
 * KeyNotFoundException for an unknown tag, so check HasTag first.
 */
using System.Collections.Generic;
using ui.x.raw;

namespace tutor.tag
{
	public static class TagStorage
	{
		private static readonly Dictionary<string, XBtn> Buttons = new Dictionary<string, XBtn>();

		public static XBtn Tag(this XBtn button, string tag)
		{
			if (tag != null)
				button.SetTag(tag);
			return button;
		}

		public static void Create(XBtn button, string tag)
		{
			Buttons[tag] = button;
		}

		public static void Destroy(string tag)
		{
			Buttons.Remove(tag);
		}

		public static XBtn Find(string tag)
		{
			return Buttons[tag];
		}

		public static bool HasTag(string tag)
		{
			return Buttons.ContainsKey(tag);
		}
	}
}
