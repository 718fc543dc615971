// Stand-ins for the device services the game reports to: achievements and in-app purchase.
// Nothing leaves the machine.
using System.Collections.Generic;
using UnityEngine;

namespace Services
{
	/// <summary>
	/// Keeps and logs each achievement id reported.
	/// </summary>
	public static class Achievements
	{
		public static List<string> Reported = new List<string>();

		public static void Report(string sId)
		{
			Reported.Add(sId);
			Debug.Log("Achievement reported: " + sId);
		}
	}

	/// <summary>
	/// Nothing is bought here: a purchase request answers unpaid. Only a test's own call marks a
	/// product bought.
	/// </summary>
	public static class Store
	{
		static HashSet<string> s_Bought = new HashSet<string>();

		public static bool IsBought(string sProductId)
		{
			return s_Bought.Contains(sProductId);
		}

		public static bool RequestPurchase(string sProductId)
		{
			Debug.Log("Store: " + sProductId + " not paid");
			return false;
		}

		public static void SetBoughtForTest(string sProductId, bool bBought)
		{
			if (bBought)
				s_Bought.Add(sProductId);
			else
				s_Bought.Remove(sProductId);
		}
	}
}
