/*
 * Exception type whose only constructor passes a message to Exception.
 */
using System;

namespace coregame.system.error
{
	public class GameException : Exception
	{
		public GameException(string message) : base(message)
		{
		}
	}
}
