/*
 * Shows a cached advertisement image in a sliding popup. When enabled, it takes the Image on its
 * own object, fills it after 3.5 seconds, and listens to WebApi's show and hide events until
 * disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdvertisementImageAssigner : MonoBehaviour {

	public modeOFGame currentImageMode;
	public Image imgDisplay;

	/// <summary>
	/// Does nothing until WebApi reports the advertisement cached. It picks the portrait or
	/// landscape texture by mode and wraps the whole texture in a sprite pivoted at its bottom-left
	/// corner.
	/// </summary>
	void assignImage(){
		if (WebApi.Instance.isAdvertisementCached) {
			if (currentImageMode == modeOFGame.portrait) {
				imgDisplay.sprite = Sprite.Create (WebApi.Instance.portraitTexture, new Rect (0, 0, WebApi.Instance.portraitTexture.width, WebApi.Instance.portraitTexture.height), new Vector2 (0, 0));
			
			} else {
				imgDisplay.sprite = Sprite.Create (WebApi.Instance.landscapeTexture, new Rect (0, 0, WebApi.Instance.landscapeTexture.width, WebApi.Instance.landscapeTexture.height), new Vector2 (0, 0));
			}
		}
	}

	void showAd(){
		
		if (WebApi.Instance.isAdvertisementCached) {
			assignImage ();
			// The popup animation is on the grandparent object, two levels up.
			transform.parent.parent.gameObject.GetComponent<Animation>().Play("ShowFromLeftPopup");
		}
	}

	void hideAd(){
		transform.parent.parent.gameObject.GetComponent<Animation>().Play("HideToLeftPopUp");
	}

	public void btnAdvertisementClick(){
		Application.OpenURL (WebApi.webAdvertisementData.android_url);
	}

	public void btnHideAdvertisementClick(){
		hideAd ();
	}


	void OnEnable(){
		imgDisplay = GetComponent<Image> ();
		Invoke ("assignImage", 3.5f);

		WebApi.showAdvertisement += showAd;
		WebApi.hideAdvertisement += hideAd;

	}

	void OnDisable(){
		WebApi.showAdvertisement -= showAd;
		WebApi.hideAdvertisement -= hideAd;
	}
}
