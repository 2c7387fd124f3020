// Stand-in for the Google Mobile Ads plugin: no ad network is reached. AdSize and AdRequest are
// only named by the plugin interfaces in src; the demo script on "forADD" logs each ad it would
// show and keeps what it showed.
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdSize { }
	public class AdRequest { }
}

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public bool banner;
	public readonly List<string> shown = new List<string>();

	public void showB() { banner = true; Show("banner"); }
	public void HideBannerAds() { banner = false; Debug.Log("Ad: banner hidden"); }
	public void showI() { Show("interstitial"); }
	public void showIV() { Show("rewarded video"); }

	void Show(string ad)
	{
		shown.Add(ad);
		Debug.Log("Ad: " + ad + " shown");
	}
}
