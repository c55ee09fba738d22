/*
 * Serves as the base for game effects: Apply changes state and returns the IChainable that shows
 * it. FromJson builds heal, trap or openMap actions from config["type"] and throws
 * InvalidOperationException for any other value.
 */
using System;
using coregame.engine.action.impl;
using coregame.engine.ctx;
using utils.SimpleJSON;

namespace coregame.engine.action
{
	public abstract class Action
	{
		public abstract IChainable Apply(Context ctx);

		public static Action FromJson(JSONNode config) {
			switch (config["type"].Value) {
				case "heal":
					return new ActionHeal(config);
				
				case "trap":
					return new ActionTrap(config);
				
				case "openMap":
					return new ActionOpenMap(config);
			}
			throw new InvalidOperationException();
		}
	}
}
