	/*
	 * CharacterLevelData is one row of base stats for a level, looked up by LEVEL in
	 * CharacterControl.setCharacterData. CharacterLevelDataControl adds a character name and that
	 * character's level table to dataFileHandler.
	 */
	using UnityEngine;
	using System.Collections.Generic; 
    using FileHandler;

	[System.Serializable]
	public class CharacterLevelData {
		public int LEVEL;
		public int HP = 50;
		public int SP = 50;
		public int STR = 10;
		public int DEF;
		public int DEX = 5;
		public int INT = 5;
		public int MGD;
		public int MGR;
		public int EXP;
		public int NEXT;
	}

	public class CharacterLevelDataControl: dataFileHandler {
		public string CharacterName;
		public List<CharacterLevelData> lvStatDB;
	}
