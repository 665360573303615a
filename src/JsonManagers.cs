/*
 * Loads and saves game data as JSON through Config's static objects. Weapon and level data come
 * from the first two bundled text assets. The player profile lives in a file under the persistent
 * data path named by the third entry, and is seeded from its bundled text when absent. Start must
 * set that path before LoadData runs, and each level-complete event merges the result into the
 * profile, writes it and reloads it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class JsonManagers : MonoBehaviour {

	[SerializeField]
	public List<fileHolder> JsonFiles;

	string pathForJSON;


	public void LoadData(){

		Config.objGunn = JsonUtility.FromJson<gunn>(JsonFiles[0].fileString.text);
		Config.objLevel = JsonUtility.FromJson<LevelClass>(JsonFiles[1].fileString.text);
		string filepath = pathForJSON + "/" + JsonFiles[2].jsonFile + ".txt";

		if (File.Exists(filepath)) {
			StreamReader objread = new StreamReader (filepath);
			string readText = objread.ReadToEnd ();
			Config.objProfile = JsonUtility.FromJson<PlayerProfileClass>(readText);
			objread.Close ();
		} 
		else {
			// Writing empty lines only creates the file; the StreamWriter below reopens it and
			// replaces that content with the default profile.
			string[] arrLines = { "", "" };
			File.WriteAllLines (filepath, arrLines);
			Debug.Log ("#TELSAREX Writting the contents in new file");

			Config.objProfile = JsonUtility.FromJson<PlayerProfileClass>(JsonFiles[2].fileString.text);
			StreamWriter writer = new StreamWriter (filepath);
			writer.WriteLine (JsonUtility.ToJson (Config.objProfile));
			Debug.Log ("#TELSAREX: Writing Defaults Data ");
			writer.Close ();
		}
		if (string.IsNullOrEmpty (Config.objProfile.PlayerProfile.Nm)) {
			Config.objProfile.PlayerProfile.Nm = "Jordan T Reyes";
		}
	}

	public void SaveData(){

		string filepath = pathForJSON + "/" + JsonFiles[2].jsonFile + ".txt";
		StreamWriter writer = new StreamWriter (filepath);

		clearLevelDetails levelInfo = new clearLevelDetails ();
		levelInfo.headshots = GameManager.Instance.headShots;
		levelInfo.LevelId = GameManager.Instance.targetDataMgr.currentLevel.Levelid;
		levelInfo.Score = GameManager.Instance.levelScore;

		// Keeps the highest level reached, so replaying an earlier level does not lower it.
		if (Config.objProfile.PlayerProfile.currentLevel < GameManager.Instance.targetDataMgr.currentLevel.Levelid) {
			Config.objProfile.PlayerProfile.currentLevel = GameManager.Instance.targetDataMgr.currentLevel.Levelid;
		}

		Config.objProfile.PlayerProfile.TotalScore += GameManager.Instance.levelScore;

		bool levelFound = false;

		for (int i = 0; i < Config.objProfile.PlayerProfile.Level.Count; i++) {
			clearLevelDetails objLevel = Config.objProfile.PlayerProfile.Level [i];

			// A better score or more headshots replaces the whole entry with this run: a stored
			// 100 points and 2 headshots against a new 80 and 3 becomes 80 and 3.
			if (levelInfo.LevelId == objLevel.LevelId) {
				if (levelInfo.Score > objLevel.Score) {
					Config.objProfile.PlayerProfile.Level [i] = levelInfo;
				}
				if (levelInfo.headshots > objLevel.headshots) {
					Config.objProfile.PlayerProfile.Level [i] = levelInfo;
				}
				levelFound = true;
				break;
			}
		}
		if (!levelFound) {
			Config.objProfile.PlayerProfile.Level.Add (levelInfo);
		}
		writer.WriteLine (JsonUtility.ToJson (Config.objProfile));
		Debug.Log ("#TELSAREX: Writing Defaults Data ");
		writer.Close ();
		// Reloading reads the file just written back into Config.objProfile.
		LoadData ();
	}

	void OnEnable(){
		EventManager.OnLevelComplete+=SaveData;
	}

	void OnDisable(){
		EventManager.OnLevelComplete-=SaveData;
	}

	void Start(){
		pathForJSON = Application.persistentDataPath;
		Debug.Log ("#TELSAREX File Path " + pathForJSON);

		LoadData ();
	}
}
