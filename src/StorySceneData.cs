using System;
using System.Collections.Generic;

/// <summary>
/// One line of a story scene: a localization key shown for showingTime seconds.
/// </summary>
[Serializable]
public class StorySceneDetailData
{
    public string keyId = string.Empty;
    public float showingTime;
}

/// <summary>
/// One picture of a story scene (under Resources/StoryImage) with its lines; a section without a
/// picture name is skipped.
/// </summary>
[Serializable]
public class StorySceneSectionData
{
    public string showImgName = string.Empty;
    public float showDelay;
    public float fadeOutDelay;
    public List<StorySceneDetailData> details = new List<StorySceneDetailData>();
}

/// <summary>
/// A story scene file (StorySceneData/): its sections play in order.
/// </summary>
[Serializable]
public class StorySceneData : FileHandler.dataFileHandler
{
    public List<StorySceneSectionData> sections = new List<StorySceneSectionData>();
}
