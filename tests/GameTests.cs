/*
 * Drives the example Scene through its text commands with xUnit and checks the printed screen, the
 * console output and the saved profile file. Each test gets a fresh temporary folder as persistent
 * data path and captures console output. Start can write a profile file before building a scene,
 * deactivating any earlier scene first. Dispose deactivates the scene, resets the stub store's
 * paid flag and deletes the folder.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class GameTests : IDisposable {
	string dir = Directory.CreateTempSubdirectory ().FullName;
	StringWriter output = new StringWriter ();
	Scene scene;

	public GameTests () {
		Application.persistentDataPath = dir;
		Console.SetOut (output);
		// Config is static and outlives each test, so lives are reset here.
		Config.numberOfLifeLeft = 5;
	}

	public void Dispose () {
		// scene is used unguarded, so every test must call Start first.
		scene.SetActive (false);
		UnityPurchasing.paid = false;
		Directory.Delete (dir, true);
	}

	void Start (string profile = null, bool landscape = false) {
		// The old scene's scripts get OnDisable before the new scene is built.
		if (scene != null) scene.SetActive (false);
		if (profile != null) File.WriteAllText (Path.Combine (dir, "PlayerProfile.txt"), profile);
		scene = new Scene (landscape);
	}

	static string Profile (int level, int total) {
		// Profile(3, 100) gives {"PlayerProfile":{"currentLevel":3,"TotalScore":100,"Level":[]}}.
		return "{\"PlayerProfile\":{\"currentLevel\":" + level + ",\"TotalScore\":" + total + ",\"Level\":[]}}";
	}

	static PlayerProfile Saved (string dir) {
		return JsonUtility.FromJson<PlayerProfileClass> (File.ReadAllText (Path.Combine (dir, "PlayerProfile.txt"))).PlayerProfile;
	}

	[Fact]
	public void FirstStartWritesTheDefaultProfileAndLaterStartsReadItBack () {
		// With no file, the first start is expected to write a default profile at level 0 with no
		// records.
		Start ();
		Assert.Equal (0, Saved (dir).currentLevel);
		Assert.Empty (Saved (dir).Level);
		string file = Path.Combine (dir, "PlayerProfile.txt");
		// Edits the saved file in place, setting TotalScore to 70 and the name to Sam, so the next
		// start must read it back rather than rewrite it.
		File.WriteAllText (file, File.ReadAllText (file).Replace ("\"TotalScore\":0", "\"TotalScore\":70").Replace ("\"Nm\":\"\"", "\"Nm\":\"Sam\""));
		Start ();
		Assert.Contains ("coins 70", scene.Screen ());
		scene.Run ("complete 10 0");
		// The name must survive the save that a completed level triggers.
		Assert.Equal ("Sam", Saved (dir).Nm);
	}

	[Fact]
	public void LevelCompleteSavesProgressForwardTotalAndBestRecordPerLevel () {
		Start (Profile (3, 100));
		scene.Run ("complete 10 0");
		scene.Run ("prev");
		scene.Run ("complete 40 2");
		scene.Run ("complete 30 5");
		scene.Run ("complete 20 1");
		scene.Run ("complete 35 0");
		PlayerProfile saved = Saved (dir);
		Assert.Equal (4, saved.currentLevel);
		// 235 is the starting 100 plus the five scores 10, 40, 30, 20 and 35; currentLevel is
		// expected to advance from 3 to 4 only once.
		Assert.Equal (235, saved.TotalScore);
		Assert.Equal (2, saved.Level.Count);
		Assert.Equal ((3, 35, 0), (saved.Level [1].LevelId, saved.Level [1].Score, saved.Level [1].headshots));
		Assert.Contains ("coins 235", scene.Screen ());
	}

	[Fact]
	public void LevelScreenShowsTheProfilesLevelAndTheChaptersReached () {
		Start (Profile (3, 80));
		Assert.Contains ("Level 4 / 5: Escort the convoy | stars 3 | reward 250 | firepower 30 | coins 80\nChapters 1 |", scene.Screen ());
		Start (Profile (9, 80));
		Assert.Contains ("Level 6 / 10: Rescue the pilot | stars 5 | reward 400 | firepower 50 | coins 80\nChapters 1 2 |", scene.Screen ());
	}

	[Fact]
	public void BrowsingStopsAtTheHighestLevelReachedAndAtTheFirst () {
		Start (Profile (1, 0));
		scene.Run ("next");
		Assert.Contains ("Level 2 / 5", scene.Screen ());
		// After one next from level 1, the highest level reached, next is expected to turn off.
		Assert.Contains ("next off", scene.Screen ());
		scene.Run ("prev");
		scene.Run ("prev");
		Assert.Contains ("Level 1 / 5", scene.Screen ());
		// A second prev past level 1 must leave the screen at level 1.
		Assert.Contains ("next on | prev off", scene.Screen ());
		Start (Profile (9, 0));
		scene.Run ("next");
		Assert.Contains ("Level 6 / 10", scene.Screen ());
	}

	[Fact]
	public void SelectLightsTheChaptersMarkerOnlyWithTwoLivesOrMore () {
		Start (Profile (5, 0));
		// One life is expected to leave the chapter marker unlit; two lives light it.
		scene.Run ("lives 1");
		scene.Run ("select");
		Assert.Contains ("Chapters 1 2 |", scene.Screen ());
		scene.Run ("lives 2");
		scene.Run ("select");
		Assert.Contains ("Chapters 1 2* |", scene.Screen ());
	}

	[Fact]
	public void EnergyShowsABarALifeAndTheRewardAddsBars () {
		// Set before Start, so the energy display sees three of five lives from the first screen.
		Config.numberOfLifeLeft = 3;
		Start ();
		Assert.Contains ("energy |||..", scene.Screen ());
		scene.Run ("lives 5");
		// The reward event is expected to refresh the bars to the five lives set just before.
		scene.Run ("reward");
		Assert.Contains ("energy |||||", scene.Screen ());
	}

	[Fact]
	public void AdvertisementShowsTheOrientationsTextureHidesAndOpensItsAddress () {
		Start ();
		Assert.Contains ("ad none | popup closed", scene.Screen ());
		scene.Run ("ad http://example.test/a 300 600");
		// A portrait scene shows the 300x600 texture.
		Assert.Contains ("ad 300x600 | popup shown", scene.Screen ());
		scene.Run ("hidead");
		Assert.Contains ("popup hidden", scene.Screen ());
		scene.Run ("adclick");
		Assert.Contains ("Opening http://example.test/a", output.ToString ());
		// A landscape scene shows the swapped 600x300 texture.
		Start (null, true);
		scene.Run ("ad http://example.test/b 300 600");
		Assert.Contains ("ad 600x300 | popup shown", scene.Screen ());
		// WebApi.Instance is the newest scene's WebApi, since each Awake overwrites it; closing
		// directly must also hide the popup.
		WebApi.Instance.closeAdvertisement ();
		Assert.Contains ("popup hidden", scene.Screen ());
	}

	[Fact]
	public void PurchasesFailUnpaidSkipUnknownIdsAndCompleteWhenPaid () {
		Start ();
		scene.Run ("buy coins_small");
		// Unpaid, the stub store declines the purchase.
		Assert.Contains ("OnPurchaseFailed: FAIL. Product: 'coins_small', PurchaseFailureReason: PaymentDeclined", output.ToString ());
		scene.Run ("buy gems");
		Assert.Contains ("BuyProductID: FAIL. Not purchasing product", output.ToString ());
		// Paid from here, so the stub logs the purchase result Complete.
		UnityPurchasing.paid = true;
		scene.Run ("buy coins_large");
		Assert.Contains ("ProcessPurchase: PASS. Product: 'coins_large'", output.ToString ());
		Assert.Contains ("purchase of coins_large Complete", output.ToString ());
		scene.Run ("restore");
		// The stub platform is never IPhonePlayer, so restoring is expected to be refused.
		Assert.Contains ("RestorePurchases FAIL. Not supported on this platform", output.ToString ());
	}
}
