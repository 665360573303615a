// Stand-in for the ad network: no ad is fetched or shown; it logs what would be shown.
using UnityEngine;

public class AdsManager {
	public static AdsManager Instance = new AdsManager ();

	public void showBottomBanner () {
		Debug.Log ("Ads: bottom banner shown");
	}
}
