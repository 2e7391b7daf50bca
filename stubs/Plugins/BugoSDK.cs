// Stand-in for the Bugo purchase SDK: the account is unpaid; Auth() grants nothing; only a test's own call to
// SetPremiumAccount may make it premium.
using UnityEngine;

namespace BugoSDK
{
	public static class BugoHelper
	{
		static bool premium;

		public static bool IsPremiumAccount
		{
			get { return premium; }
		}

		/// <summary>For tests only; the game never calls it.</summary>
		public static void SetPremiumAccount(bool value)
		{
			premium = value;
		}

		public static void Auth()
		{
			Debug.Log("Bugo Auth: no purchase service, account stays unpaid");
		}
	}
}
