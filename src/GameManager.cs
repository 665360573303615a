/*
 * Holds the last level's score, headshots and level data; Awake publishes the instance through the
 * static Instance field.
 */
using UnityEngine;

[System.Serializable]
public class TargetDataManager {
	public LevelDetails currentLevel;
}

public class GameManager : MonoBehaviour {

	public static GameManager Instance;
	public int currenLevel;
	public int levelScore;
	public int headShots;
	public TargetDataManager targetDataMgr = new TargetDataManager ();

	void Awake () {
		Instance = this;
	}
}
