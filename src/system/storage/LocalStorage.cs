/*
 * Keeps the player's local settings in one dictionary. The dictionary is read lazily from data.dt
 * under Application.persistentDataPath and written back whole with BinaryFormatter. Typed
 * properties and the AVar fields read through Get, which fills in defaults in memory only. They
 * write through Set, which saves the whole dictionary on every call. On first load, keys missing
 * locally are copied from the legacy player data.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using ui.x.prop;
using UnityEngine;
using utils.lang;
using File = System.IO.File;

namespace system.storage
{
	public static class LocalStorage
	{
		/// <summary>
		/// These initializers load the file through AsAuto. Each AVar is created from the stored
		/// value and given an action that stores values under the same key.
		/// </summary>
		public static AVar<string> Language = AsAuto("language", () => "en");
		public static AVar<List<int>> Team = AsAuto("team", () => new List<int>());

		private static readonly string StoredDataPath = Application.persistentDataPath + "/data.dt";
		/// <summary>
		/// Has no initializer, so the dictionary loaded during the AVar initializers above is kept.
		/// Null means not yet loaded.
		/// </summary>
		private static Dictionary<string, object> _data;

		private static void EnsureData()
		{
			var path = Application.persistentDataPath + "/data.dt";
			if (_data != null)
			{
				return;
			}

			if (!File.Exists(path))
			{
				_data = new Dictionary<string, object>();
			}
			else
			{
				using (var file = File.Open(path, System.IO.FileMode.Open))
				{
					var bf = new BinaryFormatter();
					try
					{
						_data = (Dictionary<string, object>) bf.Deserialize(file);
					}
					catch (System.Runtime.Serialization.SerializationException e)
					{
						Debug.Log("Local data unreadable, starting anew: " + e.Message);
						// An unreadable file is replaced by an empty dictionary, and it is
						// overwritten on the next Set.
						_data = new Dictionary<string, object>();
					}
				}
			}

			// Runs after every first load, even when the dictionary is new and empty. Its own Data
			// reads return at once because _data is already set.
			MigrateOldData();
		}

		public static string UserId
		{
			get { return Get("userId", () => "0"); }
			set { Set("userId", value); }
		}

		public static string Secret
		{
			get { return Get("secret", () => string.Empty); }
			set { Set("secret", value); }
		}

		public static string RemoteIndexUrl
		{
			get { return Get("remoteIndexUrl", () => "ru"); }
			set { Set("remoteIndexUrl", value); }
		}

		public static List<int> NotNewQuests
		{
			get { return Get("notNewQuests", () => new List<int>()); }
			set { Set("notNewQuests", value); }
		}

		public static List<Pair<int, string>> Journal
		{
			get { return Get("journal", () => new List<Pair<int, string>>()); }
			set { Set("journal", value); }
		}

		public static Dictionary<string, object> Data
		{
			get
			{
				EnsureData();
				return _data;
			}
		}

		private static T Get<T>(string key, Func<T> init)
		{
			if (Data.ContainsKey(key))
			{
				// Throws InvalidCastException if the stored value is of another type than T.
				return (T) Data[key];
			}

			// A missing key gets its default stored in memory only. It reaches disk with the next
			// Set of any key.
			var val = init.Invoke();
			Data[key] = val;
			return val;
		}

		private static void Set<T>(string key, T value)
		{
			Data[key] = value;
			Save();
		}

		private static AVar<T> AsAuto<T>(string key, Func<T> init)
		{
			EnsureData();
			var val = Get(key, init);
			var avar = new AVar<T>(val);
			avar.MapAction(v => Set(key, v));
			return avar;
		}

		private static void MigrateOldData()
		{
			var oldData = playerData.PlayerData.GetLegacyDataForMigration();
			if (oldData != null)
			{
				// Only keys absent locally are filled, so local values win over legacy ones.
				if (!Data.ContainsKey("userId"))
				{
					Data["userId"] = oldData.userId;
				}

				if (!Data.ContainsKey("secret"))
				{
					Data["secret"] = oldData.secret;
				}

				if (!Data.ContainsKey("language"))
				{
					Data["language"] = oldData.language;
				}

				if (!Data.ContainsKey("remoteIndexUrl"))
				{
					Data["remoteIndexUrl"] = oldData.remoteIndexUrl;
				}

				if (!Data.ContainsKey("team"))
				{
					Data["team"] = oldData.team;
				}

				if (!Data.ContainsKey("notNewQuests"))
				{
					Data["notNewQuests"] = oldData.notNewQuests;
				}
			}
		}

		private static void Save()
		{
			using (var file = File.Create(StoredDataPath))
			{
				var bf = new BinaryFormatter();
				bf.Serialize(file, _data);
			}
		}
	}
}
