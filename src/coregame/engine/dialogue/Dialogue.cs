/*
 * Holds a dialogue's texts and the trigger that fires it, both read from config. HeroPhrase builds
 * a single-text dialogue with no trigger.
 */
using System.Collections.Generic;
using coregame.engine.dialogue.trigger;
using utils.SimpleJSON;

namespace coregame.engine.dialogue
{
	public class Dialogue
	{
		public readonly List<DialogueText> Texts;
		public readonly Trigger Trigger;

		/// <summary>
		/// Trigger stays null for dialogues built this way.
		/// </summary>
		private Dialogue(string text)
		{
			Texts = new List<DialogueText> {DialogueText.SimpleText(text)};
		}

		public Dialogue(JSONNode config)
		{
			Texts = new List<DialogueText>();
			foreach (JSONNode textNode in config["texts"].AsArray) {
				Texts.Add(new DialogueText(textNode));
			}
			Trigger = Trigger.FromJson(config["trigger"]);
		}

		public static Dialogue HeroPhrase(string text)
		{
			return new Dialogue(text);
		}
	}
}
