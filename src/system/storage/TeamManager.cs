using System.Collections.Generic;

namespace system.storage
{
	public static class TeamManager
	{
		/// <summary>
		/// Set hero availability in team
		/// </summary>
		/// <param name="typeId">type Id of hero</param>
		/// <param name="inTeam">Is hero in team</param>
		public static void SetInTeamValue(int typeId, bool inTeam)
		{
			// Adds only when missing and removes only when present, so repeated calls do not
			// change the result.
			var team = LocalStorage.Team.Get();
			bool isInTeamNow = team.Contains(typeId);
			if (inTeam && !isInTeamNow)
			{
				team.Add(typeId);
			}
			else if (!inTeam && isInTeamNow)
			{
				team.Remove(typeId);
			}

			// The list is written back even when nothing changed.
			LocalStorage.Team.Set(team);
		}
	}
}
