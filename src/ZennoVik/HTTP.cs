using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

namespace ZennoVik
{
	/// <summary>
	/// HTTP client over System.Net.Http. Requests run as tasks; their results are delivered on the
	/// engine's main loop by a hidden "HTTP" object that checks for finished tasks each Update.
	/// </summary>
	public class HTTP
	{
		public enum ErrorCode
		{
			NotConnected,	// no network: no request was made
			InvalidURL,		// not an absolute http(s) URL (e.g. no API base URL set)
			Timeout,
			NetworkError,	// connection or protocol failure
			HttpError,		// the server answered with a non-2xx status
		}

		public delegate void OnSuccessDelegate(string responseText, Dictionary<string, string> responseHeaders);
		public delegate void OnFailureDelegate(ErrorCode errorCode, string message);

		private class Result
		{
			public bool ok;
			public ErrorCode errorCode;
			public string message;
			public byte[] body;
			public Dictionary<string, string> headers;
		}

		private class Request
		{
			public Task<Result> task;
			public Action<Result> deliver;
		}

		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
		private static Dispatcher dispatcher;

		/// <summary>True when the device reports a network (Application.internetReachability).</summary>
		public static bool isConnected
		{
			get { return UnityEngine.Application.internetReachability != NetworkReachability.NotReachable; }
		}

		/// <summary>
		/// Requests still on the network (0 after an engine reset drops them). A finished request is
		/// delivered by the next frame.
		/// </summary>
		public static int pendingRequests
		{
			get { return dispatcher == null ? 0 : dispatcher.requests.FindAll(r => !r.task.IsCompleted).Count; }
		}

		/// <summary>POST; fields (may be null) are sent form-encoded, headers may be null.</summary>
		public static void POST(string url, Dictionary<string, string> fields, OnSuccessDelegate onSuccess, Dictionary<string, string> headers, OnFailureDelegate onFailure)
		{
			HttpContent content = fields == null ? new ByteArrayContent(new byte[0]) : new FormUrlEncodedContent(fields);
			Send(HttpMethod.Post, url, content, headers, TextDelivery(onSuccess, onFailure));
		}

		public static void GET(string url, OnSuccessDelegate onSuccess, Dictionary<string, string> headers, OnFailureDelegate onFailure)
		{
			Send(HttpMethod.Get, url, null, headers, TextDelivery(onSuccess, onFailure));
		}

		/// <summary>GET of binary data (images).</summary>
		public static void GETBytes(string url, Action<byte[]> onSuccess, OnFailureDelegate onFailure)
		{
			Send(HttpMethod.Get, url, null, null, r =>
			{
				if (r.ok) { if (onSuccess != null) onSuccess(r.body); }
				else if (onFailure != null) onFailure(r.errorCode, r.message);
			});
		}

		private static Action<Result> TextDelivery(OnSuccessDelegate onSuccess, OnFailureDelegate onFailure)
		{
			return r =>
			{
				if (r.ok) { if (onSuccess != null) onSuccess(System.Text.Encoding.UTF8.GetString(r.body), r.headers); }
				else if (onFailure != null) onFailure(r.errorCode, r.message);
			};
		}

		private static void Send(HttpMethod method, string url, HttpContent content, Dictionary<string, string> headers, Action<Result> deliver)
		{
			Task<Result> task;
			Uri uri;
			if (!isConnected)
			{
				task = Task.FromResult(Fail(ErrorCode.NotConnected, "not connected to a network"));
			}
			else if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
			{
				task = Task.FromResult(Fail(ErrorCode.InvalidURL, "not an absolute http(s) URL: " + url));
			}
			else
			{
				var message = new HttpRequestMessage(method, uri) { Content = content };
				if (headers != null)
				{
					foreach (var h in headers)
					{
						if (!message.Headers.TryAddWithoutValidation(h.Key, h.Value) && content != null)
						{
							content.Headers.Remove(h.Key);
							content.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
					}
				}
				task = Task.Run(() => Run(message));
			}

			if (dispatcher == null)
			{
				// Created lazily and again after an engine reset destroyed the previous one.
				dispatcher = new GameObject("HTTP").AddComponent<Dispatcher>();
			}
			dispatcher.requests.Add(new Request { task = task, deliver = deliver });
		}

		private static async Task<Result> Run(HttpRequestMessage message)
		{
			try
			{
				using (message)
				using (HttpResponseMessage response = await client.SendAsync(message))
				{
					if (!response.IsSuccessStatusCode)
					{
						return Fail(ErrorCode.HttpError, (int)response.StatusCode + " " + response.ReasonPhrase);
					}
					var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					foreach (var h in response.Headers) headers[h.Key] = string.Join(", ", h.Value);
					foreach (var h in response.Content.Headers) headers[h.Key] = string.Join(", ", h.Value);
					return new Result { ok = true, body = await response.Content.ReadAsByteArrayAsync(), headers = headers };
				}
			}
			catch (TaskCanceledException)
			{
				return Fail(ErrorCode.Timeout, "request timed out");
			}
			catch (Exception e)
			{
				return Fail(ErrorCode.NetworkError, e.Message);
			}
		}

		private static Result Fail(ErrorCode code, string message)
		{
			return new Result { errorCode = code, message = message };
		}

		/// <summary>Delivers finished requests on the main loop, in the order they were started.</summary>
		private class Dispatcher : MonoBehaviour
		{
			public readonly List<Request> requests = new List<Request>();

			private void Update()
			{
				// Callbacks may start new requests, so work on a snapshot.
				foreach (Request request in requests.ToArray())
				{
					if (!request.task.IsCompleted || !requests.Remove(request))
					{
						continue;
					}
					try
					{
						request.deliver(request.task.Result);
					}
					catch (Exception e)
					{
						Debug.LogException(e);
					}
				}
			}

			private void OnDestroy()
			{
				// Results of a torn-down game are dropped.
				requests.Clear();
			}
		}
	}
}
