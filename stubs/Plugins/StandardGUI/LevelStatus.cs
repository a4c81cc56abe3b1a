// Stand-in of the game template's LevelStatus that src/LoadNextLevel.cs uses: the members src/ calls, written from that caller.
using UnityEngine;

// Which levels are unlocked and completed, kept in PlayerPrefs ("Level<N>Unlocked",
// "Level<N>Completed").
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
}
