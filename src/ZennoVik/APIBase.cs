using System.Collections;
using System.Collections.Generic;

namespace ZennoVik
{
	/// <summary>
	/// Calls of the game's web API. The API base URL is a setting (from the host); with none set
	/// the game is offline and every request fails without touching the network.
	/// </summary>
	public class APIBase
	{
		public delegate void OnSuccessLoadAdvertise(IDictionary json);
		public delegate void OnFailureLoadAdvertise();
		public delegate void OnSuccessLoadAnnouncement(IDictionary json);
		public delegate void OnFailureLoadAnnouncement();

		/// <summary>The API base URL, e.g. "http://127.0.0.1:8787"; null or empty = offline.</summary>
		public static string baseURL { get; set; }

		public APIBase()
		{
		}

		/// <summary>The full URL of an API path; a bare (invalid) path when offline, so the request fails.</summary>
		protected static string CreateURL(string path)
		{
			return (baseURL ?? string.Empty).TrimEnd('/') + path;
		}

		/// <summary>The advertisement of a placement code: {found_count, application_link{...}}.</summary>
		public static void GetAdvertise(OnSuccessLoadAdvertise onSuccess, OnFailureLoadAdvertise onFailure, int code)
		{
			GetJSON(CreateURL("/api/advertise?code=" + code), json => onSuccess(json), () => onFailure());
		}

		/// <summary>The announcements of a code: {found_count, announcement_list[{image, url_app, url_web}]}.</summary>
		public static void GetAnnouncement(OnSuccessLoadAnnouncement onSuccess, OnFailureLoadAnnouncement onFailure, int code)
		{
			GetJSON(CreateURL("/api/announcement?code=" + code), json => onSuccess(json), () => onFailure());
		}

		/// <summary>GET whose answer must be a JSON object; anything else counts as a failure.</summary>
		private static void GetJSON(string url, System.Action<IDictionary> onSuccess, System.Action onFailure)
		{
			HTTP.GET(url,
				(string responseText, Dictionary<string, string> responseHeaders) =>
				{
					IDictionary json = MiniJSON.Json.Deserialize(responseText) as IDictionary;
					if (json == null)
					{
						UnityEngine.Debug.LogWarning("API: not a JSON object from " + url);
						onFailure();
						return;
					}
					onSuccess(json);
				},
				null,
				(HTTP.ErrorCode errorCode, string message) =>
				{
					UnityEngine.Debug.LogWarning("API: " + url + " failed [" + errorCode + ": " + message + "]");
					onFailure();
				});
		}
	}
}
