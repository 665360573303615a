// Stand-in for the web advertisement service: nothing is downloaded. cacheAdvertisement takes an
// advertisement as if it had been downloaded and announces it; closeAdvertisement announces its hiding.
using UnityEngine;

public class WebAdvertisementData {
	public string android_url;
}

public class WebApi : MonoBehaviour {
	public static WebApi Instance;
	public static WebAdvertisementData webAdvertisementData;
	public static event System.Action showAdvertisement, hideAdvertisement;
	public bool isAdvertisementCached;
	public Texture2D portraitTexture, landscapeTexture;

	void Awake () {
		Instance = this;
	}

	public void cacheAdvertisement (string androidUrl, Texture2D portrait, Texture2D landscape) {
		webAdvertisementData = new WebAdvertisementData { android_url = androidUrl };
		portraitTexture = portrait;
		landscapeTexture = landscape;
		isAdvertisementCached = true;
		if (showAdvertisement != null) showAdvertisement ();
	}

	public void closeAdvertisement () {
		if (hideAdvertisement != null) hideAdvertisement ();
	}
}
