/*
 * Three speaker kinds: Avatar, Fixed and TriggerOwner; Avatar is default.
 */
namespace coregame.engine.dialogue.speaker
{
	public enum SpeakerType
	{
		Avatar, Fixed, TriggerOwner
	}
}
