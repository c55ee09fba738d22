// Wire protocol: each query is POST <Settings.Rpc.ServerUrl>/rpc with the JSON body
//   {"method": ..., "params": {...}, "version": <Application.version>, "userId": ..., "secret": ...}
// (userId and secret only on authorized queries). The answer is JSON, either
//   {"result": <node>, "state": <player state {items: [...], name?}, or absent>}
// (<node> is what the method's parser in R reads, e.g. {"result": true} for heroUpgrade; state is applied first)
// or {"error": {"code": ..., "message": ...}}. Code ClientOutdated: this version of the client is too old.
// Queries run one after another; parser and handler run in a coroutine, on the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using state;
using system;
using system.storage;
using UnityEngine;
using UnityEngine.Networking;
using utils.SimpleJSON;

namespace api {
	/// <summary>
	/// All queries share one queue and run strictly one after another.
	/// </summary>
	public static class Phoenix {
		public const long ClientOutdated = 426;

		/// <summary>
		/// In seconds, as UnityWebRequest.timeout expects.
		/// </summary>
		private const int Timeout = 30;

		private static readonly Queue<IEnumerator> Queries = new Queue<IEnumerator>();
		private static Runner _runner;

		public static void AddQuery<T>(JSONObject obj, string method, bool anonymous, Func<JSONNode, T> parser, Action<T> handler, Action<RpcError> errorHandler) {
			Queries.Enqueue(Query(obj, method, anonymous, parser, handler, errorHandler));
			// The runner object is created by the first query. Run then loops on it for as long as
			// that object lives.
			if (_runner == null) {
				_runner = new GameObject("Phoenix").AddComponent<Runner>();
				_runner.StartCoroutine(Run());
			}
		}

		public static void AddAuthQuery<T>(JSONObject obj, string method, Func<JSONNode, T> parser, Action<T> handler, Action<RpcError> errorHandler) {
			AddQuery(obj, method, false, parser, handler, errorHandler);
		}

		private static IEnumerator Run() {
			while (true) {
				yield return new WaitUntil(() => Queries.Count > 0);
				// Each query is waited for before the next is dequeued. This keeps the order, so a
				// slow answer delays every later query.
				yield return _runner.StartCoroutine(Queries.Dequeue());
			}
		}

		private static IEnumerator Query<T>(JSONObject obj, string method, bool anonymous, Func<JSONNode, T> parser, Action<T> handler, Action<RpcError> errorHandler) {
			var body = new JSONObject();
			body.Add("method", method);
			body.Add("params", obj);
			body.Add("version", Application.version);
			if (!anonymous) {
				body.Add("userId", LocalStorage.UserId);
				body.Add("secret", LocalStorage.Secret);
			}

			var webRequest = new UnityWebRequest(Settings.Rpc.Url) {
				useHttpContinue = false,
				chunkedTransfer = false,
				timeout = Timeout,
				method = UnityWebRequest.kHttpVerbPOST,
				uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(body.ToString())),
				downloadHandler = new DownloadHandlerBuffer()
			};
			webRequest.SetRequestHeader("Content-Type", "application/json");

			yield return webRequest.Send();
			// Transport and HTTP failures report the HTTP status as Code and the method name as
			// Error.
			if (webRequest.isNetworkError || webRequest.isHttpError) {
				errorHandler(new RpcError {Code = webRequest.responseCode, Message = webRequest.error, Error = method});
				yield break;
			}

			JSONNode answer;
			try {
				answer = JSON.Parse(Encoding.UTF8.GetString(webRequest.downloadHandler.data));
			} catch (Exception e) {
				errorHandler(new RpcError {Code = webRequest.responseCode, Message = e.Message, Error = method});
				yield break;
			}

			var error = answer["error"];
			// An outdated client gets neither handler nor errorHandler. The spinner is hidden and
			// the update window shown instead.
			if (error != null && error["code"].AsInt == ClientOutdated) {
				ui.managers.MOverlay.Unspinner();
				ui.managers.MWindow.UpdateWindow();
				yield break;
			}
			if (error != null) {
				errorHandler(new RpcError {Code = error["code"].AsInt, Message = error["message"].Value, Error = method});
				yield break;
			}

			// State is applied before the handler runs, so the handler sees the updated player
			// state.
			if (answer["state"] != null) {
				GameState.UpdateState(answer["state"]);
			}
			handler(parser(answer["result"]));
		}

		private class Runner : MonoBehaviour {
		}
	}
}
