// Part of the ad networks' stand-ins, not of any SDK: the ads that each network has loaded and not
// yet shown. An ad is ready after its network's load, fetch, cache or initialize call and no longer
// once shown; showing one prints which network showed what. No network pays or counts anything.
using System.Collections.Generic;
using UnityEngine;

internal static class AdStock
{
	static readonly HashSet<string> ready = new HashSet<string>();
	static readonly HashSet<string> started = new HashSet<string>();

	/// <summary>True the first time a network starts; an SDK initializes once.</summary>
	internal static bool Start(string network) => started.Add(network);

	internal static void Load(string network, string ad) => ready.Add(network + " " + ad);

	internal static bool Has(string network, string ad) => ready.Contains(network + " " + ad);

	internal static bool Show(string network, string ad)
	{
		if (!ready.Remove(network + " " + ad))
			return false;
		Debug.Log(network + " showed its " + ad);
		return true;
	}

	internal static void Clear()
	{
		ready.Clear();
		started.Clear();
		GoogleMobileAds.Api.RewardBasedVideoAd.instance = null;
	}
}
