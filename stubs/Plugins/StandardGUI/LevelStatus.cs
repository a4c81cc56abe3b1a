// Stand-in of the game template's LevelStatus that src/LoadNextLevel.cs uses: the members src/ calls, written from that caller.
using UnityEngine;

// Which levels are unlocked and completed, kept in PlayerPrefs ("Level<N>Unlocked",
// "Level<N>Completed"; level 0 is always unlocked).
public static class LevelStatus
{
	public static void Complete(int level)
	{
		PlayerPrefs.SetInt("Level" + level + "Completed", 1);
		PlayerPrefs.SetInt("Level" + level + "Unlocked", 1);
		PlayerPrefs.Save();
	}

	public static void Unlock(int level)
	{
		PlayerPrefs.SetInt("Level" + level + "Unlocked", 1);
		PlayerPrefs.Save();
	}

	public static bool IsCompleted(int level)
	{
		return PlayerPrefs.GetInt("Level" + level + "Completed", 0) == 1;
	}

	public static bool IsUnlocked(int level)
	{
		return level == 0 || PlayerPrefs.GetInt("Level" + level + "Unlocked", 0) == 1;
	}
}
