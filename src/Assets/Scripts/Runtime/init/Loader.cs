using System;
using System.Collections;
using api;
using state;
using system.stat;
using system.storage;
using UnityEngine;
using utils.SimpleJSON;

namespace system.init
{
	public static class Loader
	{
		// What failed in the start, for GameScene to show once the screens are ready.
		public static RpcError? Error;

		public static IEnumerator UserInit(CoroutineHelper helper, double progressSlice, Action<double> progressHandler)
		{
			var failed = false;
			if (string.IsNullOrEmpty(LocalStorage.UserId) || LocalStorage.UserId == "0")
			{
				var registered = false;
				R.Registration(response =>
				{
					LocalStorage.UserId = response.UserId;
					LocalStorage.Secret = response.Token;
					StatEvents.Global.Registration();
					registered = true;
				}, error =>
				{
					Debug.Log("Registration failed: " + error);
					StatEvents.Global.RegistrationFailed();
					Error = error;
					failed = true;
				});
				yield return new WaitUntil(() => registered || failed);
				if (failed)
				{
					yield break;
				}
			}

			JSONNode userState = null;
			R.Auth(response =>
			{
				userState = response;
				StatEvents.Global.Auth();
			}, error =>
			{
				Debug.Log("Auth failed: " + error);
				StatEvents.Global.AuthFailed();
				Error = error;
				failed = true;
			});
			yield return new WaitUntil(() => userState != null || failed);
			if (failed)
			{
				yield break;
			}
			progressHandler(progressSlice * .5);

			yield return new WaitUntil(() => GameState.LibInit);
			GameState.UpdateState(userState);
			Billing.Instance.Init();
			progressHandler(progressSlice * .5);
		}
	}
}
