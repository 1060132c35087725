// Stand-ins for the smaller bought add-ons and services: the LOD system (a holder the host sets), the
// minimap, the analytics that print events, the store that answers unpaid, the ad services that print
// that an ad was asked for and never grant a reward, and the notification agent whose event the host raises.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace QuickLod
{
	public class LodObjectReplacement : MonoBehaviour
	{
		[Serializable]
		public class LodInfo
		{
			public GameObject Lod;
		}

		public int CurrentLodLevel;
		public LodInfo[] Lods = new LodInfo[0];
	}
}

namespace KGFUtils
{
	// only `using` lines name this namespace
	internal static class Namespace { }
}

namespace UnityEngine.UI
{
	// only `using` lines name this namespace
	internal static class Namespace { }
}

public class UIMiniMap : MonoBehaviour
{
	public Transform target;
}

public static class Analytics
{
	public static readonly Analytics.Tracker gua = new Analytics.Tracker();

	public class Tracker
	{
		public void sendEventHit(string category, string action, string label, long value = 0)
		{
			Console.WriteLine("Analytics: " + category + " / " + action + " / " + label + " / " + value);
		}
	}
}

public static class Unibiller
{
	public static void initiatePurchase(string product, string payload = "")
	{
		Console.WriteLine("Store: the purchase of " + product + " did not complete.");
	}
}

public class AdsHandler
{
	public static readonly AdsHandler Instance = new AdsHandler();
	public void LoadAd() { Console.WriteLine("Ads: an ad was asked for."); }
}

public class BlackOverlay
{
	public static readonly BlackOverlay instance = new BlackOverlay();
	public void Show() { Console.WriteLine("Ads: the overlay before an ad was asked for."); }
}

public class AdmobLoadingScreen : MonoBehaviour
{
}

public static class NativeNotificationAgent
{
	public static event Action<Dictionary<string, string>> OnNotificationClicked;

	public static void RetainGameObject(ref bool instanceFound, GameObject gameObject, Action callback)
	{
		instanceFound = true;
	}

	/// <summary>A new start of the game: the listeners of the last scene are gone.</summary>
	internal static void Forget()
	{
		OnNotificationClicked = null;
	}

	/// <summary>The host: a notification is tapped.</summary>
	public static void Click(Dictionary<string, string> notification)
	{
		OnNotificationClicked?.Invoke(notification);
	}
}
