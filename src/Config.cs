/// <summary>
/// Static data shared by the scripts: parsed JSON objects, levels per chapter, lives left.
/// </summary>
public static class Config {
	public static gunn objGunn;
	public static LevelClass objLevel;
	public static PlayerProfileClass objProfile;
	public static int levelInEachChapter = 5;
	public static int numberOfLifeLeft = 5;
}
