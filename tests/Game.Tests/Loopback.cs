/*
 * Serves HTTP on a free loopback port for tests. A background thread accepts each request and
 * hands it to the thread pool, where Handle writes the answer function's status and body or relays
 * the request to the forward address and returns that response. The answer function is called on
 * pool threads and may run for several requests at once.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Game.Tests
{
	// An HTTP server on loopback for a test: answer(path) gives a status and body, or null to pass the request on to
	// the server at forward, whose address it puts its own in place of in the answers of /rpc.
	public sealed class Loopback : IDisposable
	{
		static readonly HttpClient Client = new HttpClient();
		public readonly string Url;
		readonly HttpListener _listener = new HttpListener();
		readonly Func<string, (int status, string body)?> _answer;
		readonly string _forward;

		public Loopback(Func<string, (int status, string body)?> answer, string forward = null)
		{
			_answer = answer;
			_forward = forward;
			// Binding port 0 lets the system pick a free port; the probe is stopped so
			// HttpListener can take the same number.
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Url = "http://localhost:" + ((IPEndPoint) probe.LocalEndpoint).Port;
			probe.Stop();
			_listener.Prefixes.Add(Url + "/");
			_listener.Start();
			new Thread(() => {
				// GetContext throws once Dispose closes the listener, which ends this thread.
				while (_listener.IsListening) {
					try {
						var context = _listener.GetContext();
						ThreadPool.QueueUserWorkItem(_ => Handle(context));
					} catch (Exception) {
						return;
					}
				}
			}) { IsBackground = true }.Start();
		}

		void Handle(HttpListenerContext context)
		{
			var path = context.Request.Url.AbsolutePath;
			var answer = _answer(path);
			byte[] body;
			if (answer == null) {
				// Only the method, the path with its query, and the body are carried over to the
				// forward address.
				var request = new HttpRequestMessage(new HttpMethod(context.Request.HttpMethod), _forward + context.Request.Url.PathAndQuery);
				if (context.Request.HasEntityBody) {
					request.Content = new StreamContent(context.Request.InputStream);
				}
				using var response = Client.Send(request);
				body = response.Content.ReadAsByteArrayAsync().Result;
				// In /rpc answers every occurrence of the forward address becomes Url, so
				// addresses handed out there lead back through this server.
				if (path == "/rpc") {
					body = Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(body).Replace(_forward, Url));
				}
				// The status is taken from the relayed response; the body is already set as bytes,
				// so the tuple's body stays null.
				answer = ((int) response.StatusCode, null);
			} else {
				body = Encoding.UTF8.GetBytes(answer.Value.body);
			}
			context.Response.StatusCode = answer.Value.status;
			context.Response.ContentLength64 = body.Length;
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}

		public void Dispose() => _listener.Close();
	}
}
