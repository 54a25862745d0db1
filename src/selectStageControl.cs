/*
 * Drives the stage-select screen. Start loads the "cache" data, which holds the chosen characters
 * and player count, and the "save" file. When no save file loads, a coroutine builds one from the
 * scroll view items. Start also loads each selected character's JSON data into Characters. A stage
 * confirmed in the scroll view reaches SelectStageControl_StageSelected through the StageSelected
 * event, which writes the stage into the cache, reports achievements and then loads the "Loading"
 * scene. _saveFileReady links the save handling to refreshScrollViewAndItemsSize, which lays out
 * the items and copies saved records into them on every OnGUI call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Rewired;
using Sprites;
using Spriter2Unity;

public class selectStageControl : MonoBehaviour {

	/// <summary>
	/// Filled in Start with one entry per character slot whose name is not empty.
	/// </summary>
	public List<CharController.CharacterControl> Characters;
	public StageControl.cacheData cache;
	public CharController.saveData save;
	public string  selectedStage;
	[SerializeField]
	public UIScrollView scrollView;
	public Player sysPlayer;
	public float volume = 1.0f;
	float	_cancelKeyTimeStep = 0.5f;
	/// <summary>
	/// Controls whether refreshScrollViewAndItemsSize copies saved records. It becomes true when
	/// Start loads a save, or once initSaveFile has built and written a new one.
	/// </summary>
	bool	_saveFileReady;
	GameObject	_music;
	SteamStatsAndAchievements SteamAchievements;
	


	void Start () {
		_saveFileReady = false;
		
		cache = new StageControl.cacheData();
		cache.OpenFileName = "cache";
		// OpenFileName is set on a new object before Load is called on it, and Load's result then
		// replaces the field.
		cache = cache.Load<StageControl.cacheData>();
		
		
		Debug.Log("Cache opened. Selected Character: " + cache.selectedCharacter);
		Debug.Log(cache.selectedCharacter + " ready screen start.");

		save = new CharController.saveData();
		save.OpenFileName = "save";
		// A null result means no save could be loaded, and the else branch handles that case.
		save = save.Load<CharController.saveData>();

		if(save != null){
			Debug.Log("Save file opened.");
			_saveFileReady = true;
		}
		else{
			// initSaveFile waits before it builds the save, so for at least the first frames save
			// stays null and _saveFileReady stays false.
			StartCoroutine(initSaveFile());
			Debug.Log("Save file not found. Created the new one."); 
		}

		_music = GameObject.Find("music");
		
		Characters = new List<CharController.CharacterControl>();
		// Routes each confirmed stage choice from the scroll view to
		// SelectStageControl_StageSelected.
		scrollView.GetComponent<selectStageScrollView>().StageSelected += SelectStageControl_StageSelected;
		// Only indices 0 to 2 map to a character name. If cache.maxPlayer is above 3, the extra
		// indices keep charName empty and are skipped.
		for(int i=0; i<cache.maxPlayer; i++){
				Debug.Log("Opening character level data..");
				CharController.CharacterControl tmpData = new CharController.CharacterControl();
				string charName = string.Empty;
				int pNum = 0;
				switch(i){
					case 0:
						charName = cache.selectedCharacter;
						pNum = 0;
						break;
					case 1:
						charName = cache.selectedCharacter2;
						pNum = 1;
						break;
					case 2:
						charName = cache.selectedCharacter3;
						pNum = 2;
						break;
				}
				if(charName != string.Empty && charName != null){
					string fileName = charName + ".json";
					tmpData.saveMode = CharController.SaveFileMode.text;
					// saveMode is set on the object the load is called on, and the returned object
					// replaces tmpData.
					tmpData = tmpData.loadJSON(fileName);
					if(tmpData == null && charName != string.Empty && charName != null){
						Debug.Log("Character " + i + " : " + charName + " Save file not found. Creating new data ...");
						// The prefab path is myPrefabs/ plus the character name, for example
						// myPrefabs/Monk.
						GameObject o = Instantiate(Resources.Load("myPrefabs/" + charName)) as GameObject;
						readyScreenControl.createCharacterData(charName, o, tmpData);
					}
					if(tmpData != null){
						// Each loaded character starts on this screen with a new, empty Inventory.
						tmpData.inventory = new CharController.Inventory();
					}
					Characters.Add(tmpData);
				}
		}
		// When Rewired is not ready, keyboard 0 is not added and sysPlayer keeps its previous
		// value.
		if(ReInput.isReady)
		{
			sysPlayer = ReInput.players.GetSystemPlayer();
			sysPlayer.controllers.AddController(ReInput.controllers.GetController(ControllerType.Keyboard, 0), false);
		}
		
		// These handlers are added here and removed in OnDestroy when the scene unloads.
		ReInput.ControllerConnectedEvent += ReInput_ControllerConnectedEvent;
		ReInput.ControllerDisconnectedEvent += ReInput_ControllerDisconnectedEvent;
		

		menuScript.CleanAndReassignJoystickPlayer();
		menuScript.addAllSystemPlayer();

		// Navigation links are set once here, while the size refresh also repeats in OnGUI.
		setupScrollViewItems();
		refreshScrollViewAndItemsSize();

		SteamAchievements = SteamStatsAndAchievements.Instance ;

		if(SteamStatsAndAchievements.Instance)
		{
			SteamAchievements.OnGameStateChange(EClientGameState.k_EClientGameActive);
		}
	}

	/// <summary>
	/// Only joystick disconnects show the controller applet; other controller types return early.
	/// </summary>
	private void ReInput_ControllerDisconnectedEvent(ControllerStatusChangedEventArgs obj)
	{
		if(obj.controllerType != ControllerType.Joystick)
			return;

		menuScript.ShowSwitchControllerApplet();
	}

	/// <summary>
	/// For a new joystick, the applet is shown, system players are re-added, and menuScript hands
	/// the joystick to the next player.
	/// </summary>
	private void ReInput_ControllerConnectedEvent(ControllerStatusChangedEventArgs obj)
	{
		if(obj.controllerType != ControllerType.Joystick)
			return;

		menuScript.ShowSwitchControllerApplet();
		menuScript.addAllSystemPlayer();
		menuScript.AssignJoystickToNextPlayer(ReInput.controllers.GetJoystick(obj.controllerId));
	}

	private void OnDestroy()
	{
		ReInput.ControllerConnectedEvent -= ReInput_ControllerConnectedEvent;
		ReInput.ControllerDisconnectedEvent -= ReInput_ControllerDisconnectedEvent;
	}

	/// <summary>
	/// OnGUI can run more than once per frame, so the layout and record copy repeat at that rate.
	/// </summary>
	private void OnGUI()
	{
		refreshScrollViewAndItemsSize();
	}

	/// <summary>
	/// Maps a scroll item name to a stage. Each case sets selectedStage and stageDataFile, clears
	/// keepPlayerStatus and saves the cache. The 7A, 7B and 7C cases set selectedRoute to 0, 1 and
	/// 2, and several later stages set it to 2. An unmatched name saves nothing here, but gameLevel
	/// is still set and the game still starts.
	/// </summary>
	void SelectStageControl_StageSelected(GameObject scrollView, string selectedStage)
	{
		// These flags are set before the switch, so whichever case's Save runs includes them.
		cache.changeMusic = true;
		cache.isNewGame = true;

		switch(selectedStage){

			case "ItemStage0":
				string stageName = "Tutorial";
				cache.selectedStage = stageName;
				cache.stageDataFile = stageName;
				cache.keepPlayerStatus = false;
				cache.Save(false);
				break;
			case "ItemStage1":
				stageName = "Stage1-1";
				cache.selectedStage = stageName;
				cache.stageDataFile = stageName;
				cache.keepPlayerStatus = false;
				cache.Save(false);
				break;
			case "ItemStage2":
				stageName = "brook";
				cache.selectedStage = stageName;
				cache.stageDataFile = stageName;
				cache.keepPlayerStatus = false;
				cache.Save(false);
				break;
			case "ItemStage3":
				stageName = "VillageRoad2";
				cache.selectedStage = stageName;
				cache.stageDataFile = stageName;
				cache.keepPlayerStatus = false;
				cache.Save(false);
				break;
			case "ItemStage4":
				stageName = "BattlefieldRoad";
				cache.selectedStage = stageName;
				cache.stageDataFile = stageName;
				cache.keepPlayerStatus = false;
				cache.Save(false);
				break;
			case "ItemStage5":
				stageName = "FireVillage";
				cache.selectedStage = stageName;
				cache.stageDataFile = stageName;
				cache.keepPlayerStatus = false;
				cache.Save(false);
				break;
			case "ItemStage6":
				stageName = "Temple1a";
				cache.selectedStage = stageName;
				cache.stageDataFile = stageName;
				cache.keepPlayerStatus = false;
				cache.Save(false);
				break;
			case "ItemStage7A":
				stageName = "Dungeons1";
				cache.selectedStage = stageName;
				cache.stageDataFile = stageName;
				cache.keepPlayerStatus = false;
				cache.selectedRoute = 0;
				cache.Save(false);
				break;
			case "ItemStage7B":
				stageName = "Forest";
				cache.selectedStage = stageName;
				cache.stageDataFile = stageName;
				cache.keepPlayerStatus = false;
				cache.selectedRoute = 1;
				cache.Save(false);
				break;
			case "ItemStage7C":
				stageName = "NewRuins1";
				cache.selectedStage = stageName;
				cache.stageDataFile = stageName;
				cache.keepPlayerStatus = false;
				cache.selectedRoute = 2;
				cache.Save(false);
				break;
			case "ItemStage8":
				stageName = "CastleGate";
				cache.selectedStage = stageName;
				cache.stageDataFile = stageName;
				cache.keepPlayerStatus = false;
				cache.selectedRoute = 2;
				cache.Save(false);
				break;
			// Shares the selectedStage Castle2 with the 9C case. Only stageDataFile differs, and
			// this case leaves selectedRoute as it was.
			case "ItemStage9A":
				stageName = "Castle2";
				cache.selectedStage = stageName;
				cache.stageDataFile = "Castle2A";
				cache.keepPlayerStatus = false;
				cache.Save(false);
				break;
			case "ItemStage9C":
				stageName = "Castle2";
				cache.selectedStage = stageName;
				cache.stageDataFile = "Castle2C";
				cache.keepPlayerStatus = false;
				cache.selectedRoute = 2;
				cache.Save(false);
				break;
			case "ItemStage10":
				stageName = "SacrificialAltar";
				cache.selectedStage = stageName;
				cache.stageDataFile = stageName;
				cache.keepPlayerStatus = false;
				cache.selectedRoute = 2;
				cache.Save(false);
				break;
		}




		// Assigned after the Save call inside the switch.
		cache.gameLevel = GameLevel.Normal;

		StartCoroutine(startGame());
		
	}

	/// <summary>
	/// Reports one selection per character slot; updateCharacterCount skips empty names.
	/// </summary>
	void refreshAchievementStat()
	{
		updateCharacterCount(cache.selectedCharacter);
		updateCharacterCount(cache.selectedCharacter2);
		updateCharacterCount(cache.selectedCharacter3);
	}

	void updateCharacterCount(string characterName)
	{
		// Only the empty string returns here. A name other than the three listed below matches no
		// case and reports nothing.
		if(characterName == string.Empty)
			return;

		switch(characterName)
		{
			case "Swordsman":
				SteamAchievements.OnGameStateChange(EClientGameState.swordsman_selected);
				break;
			case "Monk":
				SteamAchievements.OnGameStateChange(EClientGameState.monk_selected);
				break;
			case "Dwarf":
				SteamAchievements.OnGameStateChange(EClientGameState.dwarf_selected);
				break;
		}
	}

	/// <summary>
	/// Achievements are reported first, and 0.75 seconds later the Loading scene replaces this one.
	/// </summary>
	IEnumerator startGame(){
		refreshAchievementStat();

		yield return new WaitForSeconds(0.75f);
		SceneManager.LoadScene("Loading");
	}

	/// <summary>
	/// Links grid items for key navigation: item i gets onLeft set to item i-1 and onRight set to
	/// item i+1. With three items, item 0 links right to 1, item 1 links to 0 and 2, and item 2
	/// links left to 1. The grid must be the scroll view's first child.
	/// </summary>
	void setupScrollViewItems(){
		if(scrollView != null) {
		
			Transform trans = scrollView.transform;
			UIGrid scroll_grid = trans.GetChild(0).gameObject.GetComponent<UIGrid> ();
			List<Transform> children = scroll_grid.GetChildList ();
			for(int i = 0; i < children.Count; i++) {
				GameObject grid_children = children [i].gameObject; 

				if(i > 0){
					Debug.Log("Set Items " + i + " left item to " + (i - 1));
					grid_children.GetComponent<UIKeyNavigation>().onLeft = children[i-1].gameObject;
				}
				if(i < children.Count - 1){
					Debug.Log("Set Items " + i + " right item to " + (i + 1));
					grid_children.GetComponent<UIKeyNavigation>().onRight = children[i+1].gameObject;
				}

			}

		}

	}
	
	/// <summary>
	/// Sizes each item's panel to the scroll view's view size and places item i at x equal to the
	/// grid panel's view width times i. For example, with a width of 1280, item 2 sits at x 2560.
	/// Once a save is ready, each item whose stageName has a saved entry gets that saved record.
	/// </summary>
	public void refreshScrollViewAndItemsSize(){
		if(scrollView != null) {

			Transform trans = scrollView.transform;
			UIGrid scroll_grid = trans.GetChild(0).gameObject.GetComponent<UIGrid> ();


			List<Transform> children = scroll_grid.GetChildList ();
			for(int i = 0; i < children.Count; i++) {
				GameObject grid_children = children [i].gameObject; 

				//Update ItemStage ViewSize and ChildPos
				stageScrollViewItem sv_item = grid_children.GetComponent<stageScrollViewItem>();
				grid_children.GetComponent<UIPanel> ().SetRect(0, 0, scrollView.GetComponent<UIPanel>().GetViewSize().x, scrollView.GetComponent<UIPanel>().GetViewSize().y);
				children[i].transform.localPosition = new Vector3 (scroll_grid.GetComponent<UIPanel> ().GetViewSize().x * i, 0,0);
				
				if(_saveFileReady && save != null) {
					if(save.StageRecordInfo.Count > 0)
					{
						if(save.StageRecordInfo.ContainsKey(sv_item.stageRecord.stageName)) {
							//Change stageRecord data
							sv_item.stageRecord = save.StageRecordInfo[sv_item.stageRecord.stageName];
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// After 0.12 seconds, builds a new save that maps each scroll item's stageName to its
	/// stageRecord, enables the records named Stage 0 and Stage 1, and writes it. Dictionary.Add
	/// throws on a duplicate stageName, which ends the coroutine before Save.
	/// </summary>
	public IEnumerator initSaveFile(){
		yield return new WaitForSeconds(0.12f);
		if(scrollView) {

			List<stageScrollViewItem> items = new List<stageScrollViewItem>();
			scrollView.GetComponentsInChildren(items);

			save = new CharController.saveData();
			save.StageRecordInfo = new Dictionary<string, CharController.stageRecordInfo>();

			if(items != null) {
				for(int i = 0; i < items.Count; i++) {
				
					save.StageRecordInfo.Add(items[i].stageRecord.stageName, items[i].stageRecord);
					if(items[i].stageRecord.stageName == "Stage 0" || items[i].stageRecord.stageName == "Stage 1") {
						items[i].stageRecord.isEnable = true;
					}
				}
			}
			
			save.OpenFileName = "save";
			save.Save(false);
			
			// From here on, refreshScrollViewAndItemsSize copies saved records into the items.
			_saveFileReady = true;
		}		
	}
}
