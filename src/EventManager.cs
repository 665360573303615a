/// <summary>
/// Static events raised by name; raising one with no subscribers does nothing.
/// </summary>
public static class EventManager {
	public static event System.Action OnRewardVideo, OnLevelComplete;

	public static void RewardVideo () {
		if (OnRewardVideo != null) OnRewardVideo ();
	}

	public static void LevelComplete () {
		if (OnLevelComplete != null) OnLevelComplete ();
	}
}
