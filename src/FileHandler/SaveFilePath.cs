namespace FileHandler
{
	/// <summary>
	/// Where a data file lives. persistentDataPath comes first: files that never set a path (cache,
	/// save) are written to and read from the disk folder.
	/// </summary>
	public enum SaveFilePath
	{
		persistentDataPath,
		ResourcesPath,
		DataPath,
		StoryDataPath,
		CharacterDataPath,
		StageDataPath,
		StoryScenePath
	}
}
