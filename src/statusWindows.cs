/*
 * Holds a character's stats as display strings for a status window: current level, HP, SP, STR,
 * DEF, EXP and next, plus "+n" gains for a level-up view. The gains compare the given character
 * with the first entry of charList. showLevelUp works out the gains before it stores the new
 * current values.
 */
using System.Collections.Generic;
using CharController;
using UnityEngine;

public class statusWindows : MonoBehaviour {

	public string curLv;
	public string curHP;
	public string curSP;
	public string curSTR;
	public string curDEF;

	public string diffLv;
	public string diffHP;
	public string diffSP;
	public string diffSTR;
	public string diffDEF;

	public string EXP;
	public string NEXT;

    public Color positiveColor = Color.green;
    public Color negativeColor = Color.red;

	/// <summary>
	/// Entry 0 is the baseline the level-up gains are measured against.
	/// </summary>
	public List<CharacterControl> charList = new List<CharacterControl>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

#region STATUS REFRESH.
	/// <summary>
	/// Stores the given character's values as strings; a null character leaves the previous values.
	/// </summary>
	public void refreshStatus(CharacterControl charInfo)
	{
		if(charInfo != null)
		{
			curLv = charInfo.level.ToString();
			curHP = charInfo.maxHp.ToString();
			curSP = charInfo.maxSp.ToString();
			curSTR = charInfo.STR.ToString();
			curDEF = charInfo.DEF.ToString();
			EXP = charInfo.exp.ToString();
			NEXT = charInfo.next.ToString();
		}
	}

	/// <summary>
	/// Computes the gains first, then stores the new values as current.
	/// </summary>
	public void showLevelUp(CharacterControl charInfo)
	{
		refreshDifferent(charInfo);
		refreshStatus (charInfo);
	}

	public void refreshDifferent(CharacterControl charInfo)
	{
		// Needs more than one entry in charList, although only entry 0 is read; otherwise the
		// previous gain strings stay.
		if (charInfo != null && charList.Count > 1)
		{
			// A zero change gives an empty string and any other change gets a "+" prefix, so level
			// 5 against a baseline of 4 gives "+1".
			diffLv = (charInfo.level - charList[0].level) == 0 ? string.Empty : "+" + (charInfo.level - charList[0].level).ToString(); 
			diffHP = (charInfo.maxHp - charList[0].maxHp) == 0 ? string.Empty : "+"  + (charInfo.maxHp - charList[0].maxHp).ToString(); 
			diffSP = (charInfo.maxSp - charList[0].maxSp) == 0 ? string.Empty : "+"  + (charInfo.maxSp - charList[0].maxSp).ToString();
			diffSTR = (charInfo.STR - charList[0].STR) == 0 ? string.Empty : "+"  + (charInfo.STR - charList[0].STR).ToString(); 
			diffDEF = (charInfo.DEF - charList[0].DEF) == 0 ? string.Empty : "+"  + (charInfo.DEF - charList[0].DEF).ToString();
		}
	}
#endregion
}
