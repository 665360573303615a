/*
 * Drives a level select panel. current indexes the level list, and each chapter groups
 * levelsInEachChapter levels. The next and previous buttons step through levels up to the
 * profile's highest unlocked one. Each change rewrites the labels and stars and stores the index
 * back in GameManager. OnEnable runs before Start, so its first chapter figure uses the serialized
 * chapter size.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LeveldetailsDisplay : MonoBehaviour {

	public Text lblLevel;
	public Text lblDescription;
	public List<Image> difficultyStars;
	public int current;
	public Text targetShootPoint;
	public List<GameObject> chapterButtons;
	public Color disableColor;
	public Color enableColor;
	public Text firepowerNeeded;
	public Text totalCoins;
	public EnergyManager eMgr;
	public int currentChapter;
	public int levelsInEachChapter = 1;
	public GameObject btnNext;
	public GameObject btnPrev;


	void OnEnable(){
		int totalChapter = chapterButtons.Count;
		for (int i = 0; i < totalChapter; i++) {
			chapterButtons [i].transform.GetChild (1).gameObject.SetActive (false);
		}

		totalCoins.text = Config.objProfile.PlayerProfile.TotalScore.ToString ();

		if(current >= 0){

			current = GameManager.Instance.currenLevel;
			Debug.LogWarning ("*************************** "+ current);
			// Integer division already floors: current 7 with 5 per chapter gives chapter 2.
			currentChapter = Mathf.FloorToInt (current / levelsInEachChapter)+1;
			displayLevelText ();
		}

	}

	// Use this for initialization
	void Start () {
		current = Config.objProfile.PlayerProfile.currentLevel;
		Debug.Log (current / levelsInEachChapter);
		if(current >= Config.objLevel.levels.Count){
			current =  Config.objLevel.levels.Count-1;
		}

		levelsInEachChapter = Config.levelInEachChapter;
		currentChapter = Mathf.FloorToInt (current / levelsInEachChapter)+1;

		Debug.Log (" -------- "  + current);
		for (int i = 0; i < currentChapter ;i++) {
			chapterButtons [i].SetActive (true);
		}
		btnNext.SetActive(false);
		AdsManager.Instance.showBottomBanner();
		displayLevelText ();
	}

	public void displayLevelText(){
		// With current 7, 5 levels per chapter and chapter 2, the label reads "8 / 10".
		lblLevel.text =  (current+1) + " / " + levelsInEachChapter * currentChapter;
		lblDescription.text = Config.objLevel.levels [current].Description;
		// Star 0 is never changed. Star i is lit when i is below the difficulty, so difficulty 3
		// with five stars lights 1 and 2 and dims 3 and 4.
		for (int i = difficultyStars.Count-1; i > 0; i--) {
			if (i >= Config.objLevel.levels [current].difficulty) {
				difficultyStars [i].color = disableColor;
			} else {
				difficultyStars [i].color = enableColor;
			}
		}
		targetShootPoint.text = Config.objLevel.levels [current].Reward.ToString();
		firepowerNeeded.text = Config.objLevel.levels [current].BulletPowerNeed.ToString();
		GameManager.Instance.currenLevel = current;
	}

	public void btnNextPress(){
		
		current++;
		// Steps back and hides the button when moving past the highest unlocked level or the end
		// of the list.
		if(current > Config.objProfile.PlayerProfile.currentLevel || current >= Config.objLevel.levels.Count){
			btnNext.SetActive(false);
			current--;
		}
		btnPrev.SetActive(true);
		displayLevelText ();
	}

	public void btnPrevPress(){
		
		current--;
		if(current < 0){
			btnPrev.SetActive(false);
			current++;
		}
		if (current == 0) {
			btnPrev.SetActive (false);
		}
		btnNext.SetActive(true);
		displayLevelText ();
	}

	public void btnClick(){
		// Shows the particle highlight on the current level's chapter button only while at least
		// two lives remain.
		if (Config.numberOfLifeLeft >= 2) {
			int chapterIndex = Mathf.FloorToInt (current / levelsInEachChapter);
			GameObject selectButton = chapterButtons [chapterIndex].transform.GetChild(1).gameObject;
			selectButton.SetActive (true);
			selectButton.GetComponent<ParticleSystem> ().Play ();
		}
	}
}
