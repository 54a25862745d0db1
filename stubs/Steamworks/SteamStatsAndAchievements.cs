// Stand-in for the Steamworks sample class SteamStatsAndAchievements and its EClientGameState.
// There is no Steam client here: it takes the game's calls and keeps what it is given (the game
// states reported, counted by name, and the numbers and flags of the save passed to
// check_and_store_stats), sending nothing. Instance is set when the component wakes.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public enum EClientGameState
{
	k_EClientGameActive,
	enemies_killed,
	refresh_max_combo,
	stage_clear,
	swordsman_selected,
	monk_selected,
	dwarf_selected
}

public class SteamStatsAndAchievements : MonoBehaviour
{
	public static SteamStatsAndAchievements Instance { get; private set; }

	public int max_combo;
	public EClientGameState gameState;
	public Dictionary<string, int> stateCounts = new Dictionary<string, int>();
	public Dictionary<string, object> storedStats = new Dictionary<string, object>();

	void Awake() { Instance = this; }
	void OnDestroy() { if (Instance == this) Instance = null; }

	public void OnGameStateChange(EClientGameState state)
	{
		gameState = state;
		int n;
		stateCounts.TryGetValue(state.ToString(), out n);
		stateCounts[state.ToString()] = n + 1;
	}

	/// <summary>Keeps the save's public numbers and flags (the game's saveData), by field name.</summary>
	public void check_and_store_stats(object save)
	{
		if (save == null) return;
		foreach (FieldInfo f in save.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (f.FieldType.IsPrimitive) storedStats[f.Name] = f.GetValue(save);
	}
}
