/*
 * Unity component whose public mouse method calls ShowInterstitial on the assigned ad script.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class Adload : MonoBehaviour {
	/// <summary>
	/// Must be assigned before mouse runs, otherwise the call throws.
	/// </summary>
	public GoogleMobileAdsDemoScript ad;

	public void mouse(){
		ad.ShowInterstitial ();
	}
}
