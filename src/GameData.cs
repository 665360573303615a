/*
 * Serializable shapes of the JSON data: levels, the player profile with its per-level records, and
 * a name-to-text pair that carries each raw file to the loader. Fields are public and named like
 * the JSON keys, since the serializer maps fields by name. modeOFGame picks the ad orientation.
 */
using System.Collections.Generic;
using UnityEngine;

public enum modeOFGame { portrait, landscape }

[System.Serializable]
public class fileHolder {
	public string jsonFile;
	public TextAsset fileString;
}

[System.Serializable]
public class gunn {
}

[System.Serializable]
public class LevelDetails {
	public int Levelid;
	public string Description;
	public int difficulty;
	public int Reward;
	public int BulletPowerNeed;
}

[System.Serializable]
public class LevelClass {
	public List<LevelDetails> levels;
}

[System.Serializable]
public class clearLevelDetails {
	public int LevelId;
	public int Score;
	public int headshots;
}

[System.Serializable]
public class PlayerProfile {
	public string Nm;
	public int currentLevel;
	public int TotalScore;
	public List<clearLevelDetails> Level;
}

[System.Serializable]
public class PlayerProfileClass {
	public PlayerProfile PlayerProfile;
}
