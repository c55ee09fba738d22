/*
 * One-member contract through which a PlayerInput is handed to an engine.
 */
using coregame.engine.input;

namespace coregame
{
	public interface ICoreEngine
	{
		void FeedPlayerInput(PlayerInput input);
	}
}
