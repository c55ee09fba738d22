// Stand-in for Unity's web requests (UnityEngine.Networking: UnityWebRequest, UploadHandler(Raw), DownloadHandler,
// DownloadHandlerBuffer; UnityEngine: WWW, AsyncOperation). Real HTTP, handed on to System.Net.Http: the request runs in the background and
// isDone turns true when it has ended, which a coroutine yielding the WWW or the AsyncOperation from Send() waits for.
// A failure that gets no answer sets isNetworkError (WWW: error); an answer with a status of 400 or more sets
// isHttpError (WWW: error), the body being kept all the same.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class AsyncOperation
	{
		volatile bool _isDone;

		public bool isDone {
			get { return _isDone; }
			internal set { _isDone = value; }
		}
	}

	public class WWW : IDisposable
	{
		readonly CancellationTokenSource _cancel = new CancellationTokenSource();
		volatile bool _isDone;

		public WWW(string url)
		{
			Task.Run(() => Get(url));
		}

		public bool isDone {
			get { return _isDone; }
		}

		// 0 until the answer is in, then 1.
		public float progress {
			get { return _isDone ? 1 : 0; }
		}

		public string error { get; private set; }

		public byte[] bytes { get; private set; } = new byte[0];

		public void Dispose()
		{
			if (!_isDone) {
				_cancel.Cancel();
			}
		}

		async Task Get(string url)
		{
			try {
				using (var response = await Networking.Http.Client.GetAsync(url, _cancel.Token)) {
					bytes = await response.Content.ReadAsByteArrayAsync(_cancel.Token);
					if ((int) response.StatusCode >= 400) {
						error = (int) response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			} catch (Exception e) {
				error = e.Message;
			}
			_isDone = true;
		}
	}
}

namespace UnityEngine.Networking
{
	static class Http
	{
		internal static readonly HttpClient Client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
	}

	public class UploadHandler
	{
		internal byte[] data;
	}

	public class UploadHandlerRaw : UploadHandler
	{
		public UploadHandlerRaw(byte[] data)
		{
			this.data = data;
		}
	}

	public class DownloadHandler
	{
		public byte[] data { get; internal set; }
	}

	public class DownloadHandlerBuffer : DownloadHandler
	{
	}

	public class UnityWebRequest
	{
		public const string kHttpVerbGET = "GET";
		public const string kHttpVerbPOST = "POST";

		readonly List<KeyValuePair<string, string>> _headers = new List<KeyValuePair<string, string>>();

		public UnityWebRequest(string url)
		{
			this.url = url;
		}

		public string url { get; set; }

		public string method { get; set; } = kHttpVerbGET;

		// Seconds; 0: no time limit.
		public int timeout { get; set; }

		// Kept only: the request is sent the way System.Net.Http sends it.
		public bool useHttpContinue { get; set; } = true;

		public bool chunkedTransfer { get; set; }

		public UploadHandler uploadHandler { get; set; }

		public DownloadHandler downloadHandler { get; set; }

		// 0 until an answer is in.
		public long responseCode { get; private set; }

		public string error { get; private set; }

		public bool isHttpError { get; private set; }

		public bool isNetworkError { get; private set; }

		public void SetRequestHeader(string name, string value)
		{
			_headers.Add(new KeyValuePair<string, string>(name, value));
		}

		public AsyncOperation Send()
		{
			var operation = new AsyncOperation();
			Task.Run(() => Run(operation));
			return operation;
		}

		async Task Run(AsyncOperation operation)
		{
			var limit = timeout > 0 ? TimeSpan.FromSeconds(timeout) : Timeout.InfiniteTimeSpan;
			try {
				using (var cancel = new CancellationTokenSource(limit))
				using (var request = new HttpRequestMessage(new HttpMethod(method), url)) {
					if (uploadHandler != null) {
						request.Content = new ByteArrayContent(uploadHandler.data);
					}
					foreach (var header in _headers) {
						if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value) && request.Content != null) {
							request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
						}
					}
					await Answer(request, cancel.Token);
				}
			} catch (Exception e) {
				isNetworkError = true;
				error = e.Message;
			}
			operation.isDone = true;
		}

		async Task Answer(HttpRequestMessage request, CancellationToken cancel)
		{
			using (var response = await Http.Client.SendAsync(request, cancel)) {
				responseCode = (long) response.StatusCode;
				var body = await response.Content.ReadAsByteArrayAsync(cancel);
				if (downloadHandler != null) {
					downloadHandler.data = body;
				}
				if (responseCode >= 400) {
					isHttpError = true;
					error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
				}
			}
		}
	}
}
