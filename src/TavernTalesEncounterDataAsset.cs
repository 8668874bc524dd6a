/*
 * Holds an encounter's boss units, reward, target portal and ordered exaggeration levels. It turns
 * a chosen level count into a TavernTalesData by combining the first that many levels in list
 * order. The private helpers keep each wrapper's level number equal to its one-based position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Localization;

public class TavernTalesEncounterDataAsset : ScriptableObject
{
	#region Exaggeration level stuff
	[System.Serializable]
	public class TavernTalesLevelDataInfoWrapper
	{
		[HideInInspector]
		public int level;

		public TavernTalesLevelDataInfo info;

		string levelInfo => "Exaggeration Level " + level.ToString ();
	}

    public List<TavernTalesLevelDataInfoWrapper> exaggerationLevels = new List<TavernTalesLevelDataInfoWrapper> ();
	#endregion Exaggeration level stuff

	public List<UnitConfig> bossConfig;
	public PortalID targetScenePortal;
	public EventRewardDataInstance baseReward;

	public TavernTalesData GetTavernTalesData (int level)
	{
		var data = new TavernTalesData (bossConfig, baseReward);

		// A level of 0 uses only the base data, and a level above the list count throws when
		// indexing.
		for (int i = 0; i < level; ++i) {
			var levelData = exaggerationLevels[i].info.data;
			data.CombineWith (levelData);
		}

		// Forces the cached modifier aggregate to be built now that every level's modifiers are
		// in.
		var modifiers = data.collatedModifiers;

		return data;
	}

	private void AddAndSortLevels ()
	{
		// Sorting first renumbers the levels to 1..n, so Count + 1 is the next free number.
		SortLevels ();
		var data = new TavernTalesLevelDataInfoWrapper ();
		data.level = exaggerationLevels.Count + 1;
		exaggerationLevels.Add (data);
	}

	private void RemoveAndSortLevels (TavernTalesLevelDataInfoWrapper data)
	{
		exaggerationLevels.Remove (data);
		SortLevels ();
	}

	private void SortLevels ()
	{
		// Renumbering after the sort closes gaps, so levels 1, 3, 4 become 1, 2, 3.
		exaggerationLevels.Sort ( (x, y) => { return x.level - y.level; } );
		for (int i = 0; i < exaggerationLevels.Count; ++i) {
			exaggerationLevels[i].level = i + 1;
		}
	}
}
