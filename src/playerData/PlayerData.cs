/*
 * Reads player data that BinaryFormatter wrote to persistentDataPath/playerData.dat, giving null
 * when the file is absent or its content cannot be deserialized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using File = System.IO.File;

namespace playerData
{
	[Serializable]
	public class PlayerData
	{
		public string userId;
		public string secret;
		public string language;
		public string remoteIndexUrl;
		public List<int> team;
		public List<int> notNewQuests;

		public static PlayerData GetLegacyDataForMigration()
		{
			var path = Application.persistentDataPath + "/playerData.dat";
			if (!File.Exists(path))
			{
				return null;
			}

			using (var file = File.Open(path, System.IO.FileMode.Open))
			{
				var bf = new BinaryFormatter();
				try
				{
					// Only SerializationException is caught; a stored object of another type makes
					// this cast throw InvalidCastException to the caller.
					return (PlayerData) bf.Deserialize(file);
				}
				catch (System.Runtime.Serialization.SerializationException e)
				{
					Debug.Log("Old player data unreadable: " + e.Message);
					return null;
				}
			}
		}
	}
}
