// Stand-in for the Alvitro account SDK: never signs in; remembers whether its overlay UI is shown.
using UnityEngine;

namespace AlvitroSDK
{
	public static class AlvitroGlobal
	{
		public static bool isShown;

		public static void ShowSDKUI(bool show)
		{
			isShown = show;
		}
	}

	public static class AlvitroHelper
	{
		/// <summary>Stays false: there is no account service to sign in to.</summary>
		public static bool isLoggedIn { get; private set; }

		public static void Login()
		{
			Debug.Log("Alvitro Login: no account service, not signed in");
		}
	}
}
