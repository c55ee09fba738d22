/*
 * Estimates how far the local clock is off from server time and passes the mean offset to
 * utils.UnixTime.AddShift. SyncTime is a Unity coroutine that makes three GET requests one after
 * another through Req. Req reads the response body as a plain number and stays failed on an HTTP
 * error, a network error or a body that doesn't parse.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

namespace system
{
	public static class TimeSync
	{
		public static IEnumerator SyncTime()
		{
			var times = new double[3];
			var answered = 0;
			for (int i = 0; i < 3; i++)
			{
				var time = utils.UnixTime.Microtime();
				var r = new Req();
				times[i] = 0;
				yield return r.Request();
				if (r.Failed)
				{
					continue;
				}

				// The offset is server time minus the local time taken before the request, so it
				// includes the round trip. A failed attempt keeps 0.
				times[i] = Math.Round(r.ResultTime - time, 4);
				answered++;
			}

			var res = times.Aggregate((a, b) => a + b);
			// Only answered attempts are averaged: offsets 2.0, failed and 4.0 give 6.0 / 2 = 3.0.
			// With no answers the shift is 0.
			var diff = answered == 0 ? 0 : Math.Round(res / answered, 4);
			utils.UnixTime.AddShift(diff);
		}

		private class Req
		{
			private string _response;
			/// <summary>
			/// Starts true and is cleared only after the body has parsed.
			/// </summary>
			private bool _failed = true;
			public bool Failed => _failed;
			public double ResultTime { get; private set; }

			public IEnumerator Request()
			{
				const int secTimeout = 30;

				UnityWebRequest webRequest = new UnityWebRequest(Settings.Rpc.CurrentTimeUrl)
				{
					useHttpContinue = false,
					chunkedTransfer = false,
					timeout = secTimeout,
					method = UnityWebRequest.kHttpVerbGET,
					downloadHandler = new DownloadHandlerBuffer()
				};

				yield return webRequest.Send();
				if (!webRequest.isHttpError && !webRequest.isNetworkError)
				{
					try
					{
						var str = Encoding.UTF8.GetString(webRequest.downloadHandler.data);
						ResultTime = double.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
						_failed = false;
					}
					catch (FormatException)
					{
						Debug.Log("RpcRequestError: json parsing fail");
					}
				}
			}
		}
	}
}
