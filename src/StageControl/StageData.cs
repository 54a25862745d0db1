/*
 * Holds the serialized description of one stage, including music indexes, camera limits, start
 * behaviour, the resource table, the ordered sections and the drop pool, and saves through the
 * inherited file handler. StageDataControl adds runtime queries on top of that data. initData
 * clears each section's loaded flag before a run. The loop-spawn queries split a section's looping
 * spawns by the faction of the resource each spawn names, found by a linear name search in
 * resourcesList.
 */
using System.Collections.Generic;
using System;
using StageControl;

namespace StageControl
{
[Serializable]
public class StageData : FileHandler.dataFileHandler
{
    [UnityEngine.SerializeField]
    public int startMusicIdx = 0; //Default
    public int victoryMusicIdx = 1; //Default
    public int failMusicIdx = 2; //Default
    public int stageLevel = 0;
    public string stageName = string.Empty;
    public string stageTitle = string.Empty;
    public string storyFileName = string.Empty;
    public string storyLocSource = string.Empty;

    public string nextStageName = string.Empty;
    public string nextStageData = string.Empty;

    public float camMinZPos = 0;
    public float camMaxZPos = 0f;
    public float camYRotation = 0f;
    public float camYPos = 5.35f;
    public float camNearClip = 0.3f;
    public float moveOnStartSecs = 1.5f;
    public bool moveOnStart = true;
    public bool showTitleOnStart = false;
    public bool enablePlayerLight = false;
    public bool enableEnemiesLight = false;
    public ImageFaceDirection moveDirection = ImageFaceDirection.DirectionRight; //The side character will face.
    public GameLevel difficulty = GameLevel.Normal;
    public float proCamNumericBoundTop = 20f;
    public float proCamNumericBoundBottom = -10f;

    public string breakableObjectsGroupName = "BreakableObjects";

    /// <summary>
    /// Resource entries are found by exact name through findResourceData, so duplicate names
    /// resolve to the first match.
    /// </summary>
    public List<ResourcesList> resourcesList = new List<ResourcesList>();
    /// <summary>
    /// Sections are stored in order and each carries its own spawn list and flags.
    /// </summary>
    public List<StageSection> stageSections = new List<StageSection>();
    public List<dropItemPool> dropItemsList = new List<dropItemPool>();
}

[Serializable]
public class StageDataControl : StageData
{
    public StageDataControl()
    {

    }

    /// <summary>
    /// Resets every section's sectionHasLoad so a replay or restart treats each section as not yet
    /// loaded; call it before sections are processed.
    /// </summary>
    public void initData()
    {
        foreach (var s in this.stageSections)
        {
            s.sectionHasLoad = false;
        }
    }

    /// <summary>
    /// Appends ".txt" to the inherited OpenFileName before delegating, so a file name of "stage1"
    /// is written as "stage1.txt".
    /// </summary>
    public override bool Save(bool saveFullPath = false)
    {
        string filename = OpenFileName + ".txt";
        return base.Save(filename, saveFullPath);
    }

    /// <summary>
    /// Linear search by exact, case-sensitive name; returns the first match, or null when no entry
    /// has that name.
    /// </summary>
    public ResourcesList findResourceData(string name)
    {
        foreach (var d in resourcesList)
        {
            if (name == d.name)
            {
                return d;
            }
        }
        return null;
    }

    /// <summary>
    /// Selects the section's looping spawns whose resource is an ally. Each looping entry's
    /// enemyName must have a match in resourcesList, because the lookup result's faction is read
    /// directly.
    /// </summary>
    public List<spawnData> getAlliesLoopData(StageSection section)
    {
        List<spawnData> spawns = new List<spawnData>();
        foreach (var d in section.spawnDatas)
        {
            if (d.isLoop && findResourceData(d.enemyName).faction == Faction.allies)
            {
                spawns.Add(d);
            }
        }
        return spawns;
    }

    /// <summary>
    /// Keeps looping spawns that are enemies or bosses and whose player threshold is below
    /// playersCount. With 2 players, entries with spawnWithPlayersCount 0 or 1 pass and 2 does not,
    /// so 0 means the spawn is present even in single-player.
    /// </summary>
    public List<spawnData> getEnemiesLoopData(StageSection section, int playersCount)
    {
        List<spawnData> spawns = new List<spawnData>();
        foreach (var d in section.spawnDatas)
        {
            // The player-count test comes first, so the resource lookup only runs for entries that
            // already qualify.
            if (d.isLoop && d.spawnWithPlayersCount <= playersCount - 1)
            {
                if (findResourceData(d.enemyName).faction == Faction.enemy
                    || findResourceData(d.enemyName).faction == Faction.boss)
                {
                    spawns.Add(d);
                }
            }
        }
        return spawns;
    }
}
}
