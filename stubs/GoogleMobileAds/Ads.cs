// Stand-in for the Google Mobile Ads plug-in (no ad service): the types the game names, and an interstitial that only prints.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdSize { }

	public class AdRequest { }
}

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public int interstitialsShown;

	public void ShowInterstitial()
	{
		interstitialsShown++;
		Console.WriteLine("ad: interstitial shown");
	}
}
