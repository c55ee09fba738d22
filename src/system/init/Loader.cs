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
			// An empty id and "0" both count as not registered.
			if (string.IsNullOrEmpty(LocalStorage.UserId) || LocalStorage.UserId == "0")
			{
				yield return WaitForServer<R.RegistrationResponse>(R.Registration, response =>
				{
					LocalStorage.UserId = response.UserId;
					LocalStorage.Secret = response.Token;
					StatEvents.Global.Registration();
				}, error =>
				{
					Debug.Log("Registration failed: " + error);
					StatEvents.Global.RegistrationFailed();
					Error = error;
				});
				// Error is set inside the error callback, so it is checked only after the wait has
				// finished.
				if (Error != null)
				{
					yield break;
				}
			}

			JSONNode userState = null;
			yield return WaitForServer<JSONNode>(R.Auth, response =>
			{
				userState = response;
				StatEvents.Global.Auth();
			}, error =>
			{
				Debug.Log("Auth failed: " + error);
				StatEvents.Global.AuthFailed();
				Error = error;
			});
			if (Error != null)
			{
				yield break;
			}
			progressHandler(progressSlice * .5);

			// State can only be applied after the library has loaded, so the auth response is held
			// until then.
			yield return new WaitUntil(() => GameState.LibInit);
			GameState.UpdateState(userState);
			Billing.Instance.Init();
			// Two halves of progressSlice are reported: one after auth and one after the state is
			// applied.
			progressHandler(progressSlice * .5);
		}

		// Calls the server until it answers: a call that gets no answer (the server is down) is tried again a second
		// later. An error that the server answers goes to errorHandler.
		public static IEnumerator WaitForServer<T>(Action<Action<T>, Action<RpcError>> call, Action<T> handler, Action<RpcError> errorHandler)
		{
			while (true)
			{
				// These flags are new for each attempt, so a late callback from an earlier attempt
				// does not end this one.
				bool answered = false, noAnswer = false;
				call(response =>
				{
					answered = true;
					handler(response);
				}, error =>
				{
					// Code 0 means the server did not answer. That attempt is retried and is not
					// passed to errorHandler.
					if (error.Code == 0)
					{
						Debug.Log("No answer from the server, trying again: " + error);
						noAnswer = true;
						return;
					}
					answered = true;
					errorHandler(error);
				});
				yield return new WaitUntil(() => answered || noAnswer);
				if (answered)
				{
					yield break;
				}
				yield return new WaitForSeconds(1);
			}
		}
	}
}
