// The start: does the engine's part. It builds the scene, gives the scripts their inspector values,
// activates the objects and turns typed commands into taps and game events.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds one instance of each script the example uses and fills their inspector fields by direct
/// assignment, keeping references so Run and Screen can reach them.
/// </summary>
public class Scene {
	/// <summary>
	/// Holds only the GameObjects of scripts made by AddScript, plus the ad's, so SetActive toggles
	/// just these; the UI holders made by Add are never activated here.
	/// </summary>
	public List<GameObject> objects = new List<GameObject> ();
	public JsonManagers jsonMgr;
	public GameManager gameMgr;
	public EnergyManager eMgr;
	public WebApi webApi;
	public IAPManager iap;
	public LeveldetailsDisplay panel;
	public EnergyDisplay energy;
	public AdvertisementImageAssigner ad;
	public Animation popup;

	/// <summary>
	/// Puts a new component on its own new GameObject, under parent when one is given; the object
	/// is not registered in objects.
	/// </summary>
	T Add<T> (Transform parent = null) where T : Component, new () {
		GameObject obj = new GameObject ();
		if (parent != null) obj.transform.parent = parent;
		return obj.AddComponent<T> ();
	}

	/// <summary>
	/// Same as Add, but registers the object so SetActive enables and disables the script.
	/// </summary>
	T AddScript<T> (Transform parent = null) where T : MonoBehaviour, new () {
		T script = Add<T> (parent);
		objects.Add (script.gameObject);
		return script;
	}

	public Scene (bool landscape) {
		jsonMgr = AddScript<JsonManagers> ();
		// The JSON texts go into jsonMgr before the first SetActive, so they are present when the
		// managers' Awake, OnEnable and Start run.
		foreach (string name in new [] { "Weapons", "Levels", "PlayerProfile" }) {
			// Reads Data/<name>.json beside the program; File.ReadAllText throws on a missing
			// file, which stops the constructor.
			string text = File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "Data", name + ".json"));
			jsonMgr.JsonFiles.Add (new fileHolder { jsonFile = name, fileString = new TextAsset (text) });
		}
		gameMgr = AddScript<GameManager> ();
		eMgr = AddScript<EnergyManager> ();
		webApi = AddScript<WebApi> ();
		iap = AddScript<IAPManager> ();
		// Two products that the buy command can name; the tests expect any other id to be refused.
		iap.IAPDetails.Add (new IAPProducts { AndroidProductIdentifier = "coins_small", reward = 100 });
		iap.IAPDetails.Add (new IAPProducts { AndroidProductIdentifier = "coins_large", reward = 500 });
		// Activates the five manager objects only; GameObject.SetActive skips objects already
		// active, so the second call below starts only the scripts added after this point.
		SetActive (true);

		panel = AddScript<LeveldetailsDisplay> ();
		panel.lblLevel = Add<Text> ();
		panel.lblDescription = Add<Text> ();
		panel.targetShootPoint = Add<Text> ();
		panel.firepowerNeeded = Add<Text> ();
		panel.totalCoins = Add<Text> ();
		panel.enableColor = new Color (1, 0.8f, 0);
		panel.disableColor = new Color (0.3f, 0.3f, 0.3f);
		for (int i = 0; i < 5; i++) {
			panel.difficultyStars.Add (Add<Image> ());
		}
		// Screen counts stars by this exact color, so the first star starts lit.
		panel.difficultyStars [0].color = panel.enableColor;
		// Reads Config.objLevel, which must be set by now. One button per chapter: with 10 levels
		// and 5 per chapter, i takes 0 and 5, giving two buttons; 11 levels would give three.
		for (int i = 0; i < Config.objLevel.levels.Count; i += Config.levelInEachChapter) {
			GameObject button = new GameObject ();
			// Empty first child, so the ParticleSystem holder added next becomes child 1, the
			// index Screen reads with GetChild(1).
			new GameObject ().transform.parent = button.transform;
			Add<ParticleSystem> (button.transform);
			panel.chapterButtons.Add (button);
		}
		// Bare objects whose activeSelf Screen reports as next or prev on or off.
		panel.btnNext = new GameObject ();
		panel.btnPrev = new GameObject ();
		panel.eMgr = eMgr;

		energy = AddScript<EnergyDisplay> ();
		energy.eMgr = eMgr;
		energy.energyBarParent = new GameObject ().transform;
		// Five bar children; Screen prints one character per child, in order.
		for (int i = 0; i < 5; i++) {
			new GameObject ().transform.parent = energy.energyBarParent;
		}

		// The ad Image sits inside a holder under the popup object, and the ad script is added to
		// the same object as that Image.
		popup = Add<Animation> ();
		Transform holder = new GameObject ().transform;
		holder.parent = popup.transform;
		ad = Add<Image> (holder).gameObject.AddComponent<AdvertisementImageAssigner> ();
		// Added by hand because the script was attached with AddComponent rather than AddScript.
		objects.Add (ad.gameObject);
		// Orientation is set before the activation below.
		ad.currentImageMode = landscape ? modeOFGame.landscape : modeOFGame.portrait;
		SetActive (true);
	}

	/// <summary>
	/// Passing false runs each script's OnDisable; the tests call it before replacing a scene.
	/// </summary>
	public void SetActive (bool value) {
		foreach (GameObject obj in objects) {
			obj.SetActive (value);
		}
	}

	public void Run (string line) {
		// Runs of spaces collapse; an empty line yields no words and reaches default.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// Missing arguments (IndexOutOfRangeException), non-numeric ones (FormatException) and
		// unknown words all print the unknown-command line; the screen is printed either way.
		try {
			switch (words.Length > 0 ? words [0] : "") {
			case "next": panel.btnNextPress (); break;
			case "prev": panel.btnPrevPress (); break;
			case "select": panel.btnClick (); break;
			case "complete":
				gameMgr.levelScore = int.Parse (words [1]);
				gameMgr.headShots = int.Parse (words [2]);
				// The level handed to the game manager is the one at the panel's current index.
				gameMgr.targetDataMgr.currentLevel = Config.objLevel.levels [panel.current];
				EventManager.LevelComplete ();
				// Turning the panel off and on runs its OnDisable and OnEnable again; Awake and
				// Start do not repeat.
				panel.gameObject.SetActive (false);
				panel.gameObject.SetActive (true);
				break;
			case "lives": Config.numberOfLifeLeft = int.Parse (words [1]); break;
			case "reward": EventManager.RewardVideo (); break;
			case "ad":
				int width = int.Parse (words [2]), height = int.Parse (words [3]);
				// The landscape texture is the portrait one turned sideways: "ad url 300 600"
				// gives 300x600 and 600x300.
				webApi.cacheAdvertisement (words [1], new Texture2D (width, height), new Texture2D (height, width));
				break;
			case "hidead": ad.btnHideAdvertisementClick (); break;
			case "adclick": ad.btnAdvertisementClick (); break;
			case "buy": iap.BuyConsumable (words [1]); break;
			case "restore": iap.RestorePurchases (); break;
			// Unknown words reuse the FormatException path.
			default: throw new FormatException ();
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
			Console.WriteLine ("Unknown command: " + line);
		}
		Console.WriteLine (Screen ());
	}

	public string Screen () {
		// Color is a record struct, so == compares all four components; a star counts only when it
		// equals enableColor exactly.
		int stars = panel.difficultyStars.FindAll (star => star.color == panel.enableColor).Count;
		string chapters = "", bars = "";
		for (int i = 0; i < panel.chapterButtons.Count; i++) {
			GameObject marker = panel.chapterButtons [i].transform.GetChild (1).gameObject;
			// Chapters print 1-based and only while their button is active; a star marks one whose
			// marker object is active and whose particle system is playing.
			if (panel.chapterButtons [i].activeSelf) chapters += " " + (i + 1) + (marker.activeSelf && marker.GetComponent<ParticleSystem> ().isPlaying ? "*" : "");
		}
		foreach (Transform bar in energy.energyBarParent) {
			bars += bar.gameObject.activeSelf ? "|" : ".";
		}
		// Prints none while the ad image has no sprite, otherwise the sprite's width and height.
		Sprite sprite = ad.imgDisplay.sprite;
		// Closed means neither popup clip has been played.
		string popupState = popup.IsPlaying ("ShowFromLeftPopup") ? "shown" : popup.IsPlaying ("HideToLeftPopUp") ? "hidden" : "closed";
		return "Level " + panel.lblLevel.text + ": " + panel.lblDescription.text + " | stars " + stars + " | reward " + panel.targetShootPoint.text
			+ " | firepower " + panel.firepowerNeeded.text + " | coins " + panel.totalCoins.text
			+ "\nChapters" + chapters + " | next " + (panel.btnNext.activeSelf ? "on" : "off") + " | prev " + (panel.btnPrev.activeSelf ? "on" : "off")
			+ " | energy " + bars + " | ad " + (sprite == null ? "none" : sprite.rect.width + "x" + sprite.rect.height) + " | popup " + popupState;
	}

	static void Main (string[] args) {
		// Only a first argument of exactly "landscape" picks landscape; each input line is one
		// command, until end of input.
		Scene scene = new Scene (args.Length > 0 && args [0] == "landscape");
		Console.WriteLine (scene.Screen ());
		string line;
		while ((line = Console.ReadLine ()) != null) {
			scene.Run (line);
		}
	}
}
