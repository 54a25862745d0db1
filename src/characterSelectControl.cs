/*
 * Drives the character selection screen. On start it disables the toggle and button on locked
 * entries and takes the Rewired system player, and each frame the UICancel button returns to
 * MainMenu. Hovering an entry turns its toggle on, and an entry whose toggle reports on becomes
 * selectedChar and receives OnClick. characterSelected writes the chosen character into fresh
 * cache data, saves it and loads PrepareScene.
 */
using UnityEngine;
using StageControl;
using UnityEngine.SceneManagement;
using Rewired;
using UnityExtension;

public class characterSelectControl : MonoBehaviour {
    public GameObject selectedChar;
    public GameObject[] disabledChar;
    public Player player; //system player
    public cacheData cache;

    void Start () {
        if (disabledChar.Length > 0)
        {
            for (int i = 0; i < disabledChar.Length; i++)
            {
                disabledChar[i].GetComponent<UIToggle>().enabled = false;
                disabledChar[i].GetComponent<UIButton>().enabled = false;
            }
        }
        this.player = ReInput.players.GetSystemPlayer();
    }

    void Update()
    {
        // GetButton reports true for every frame the button is held, not only the frame it is
        // pressed.
        if (this.player.GetButton("UICancel")) //back key
        {
            backToMainMenu();
        }
    }
	
    public void characterSwitch(GameObject selectedObj) {
        Debug.Log(selectedObj.name + " on hover.");
        selectedObj.GetComponent<UIToggle>().value = true;
    }

    public void CharacterOnChange(GameObject obj) {
        if (obj.GetComponent<UIToggle>().value)
        {
            selectedChar = obj;

            // SendMessage calls OnClick on every script attached to the entry's GameObject.
            obj.GetComponent<UIButton>().SendMessage("OnClick");
            Debug.Log(obj.name + " selected.");
        }
    }


	/// <summary>
	/// Characters the selected.
	/// </summary>
	public void characterSelected() {
		cache = new cacheData();
		cache.CreateCacheData();

        //cannot do multi-touch
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            cache.maxPlayer = 1;
        }

		// Selects by GameObject name; any name other than char1, char2 or char3 saves nothing, yet
		// PrepareScene still loads.
		switch (selectedChar.name)
		{
		case "char1":
			Debug.Log("Monk player Character Selected.");
			cache.selectedCharacter = "Monk";
			cache.selectedCharacterClassName = "monk";
			cache.Save();
			break;
		case "char2":
			Debug.Log("Swordsman Selected.");
			cache.selectedCharacter = "Swordsman";
			cache.selectedCharacterClassName = "swordsman";
			cache.Save();
			break;
		case "char3":
			Debug.Log ("Dwarf player Character Selected.");
			cache.selectedCharacter = "Dwarf";
			cache.selectedCharacterClassName = "dwarf";
			cache.Save();
			break;
		default:
			break;
		}
        SceneManager.LoadScene("PrepareScene", LoadSceneMode.Single);
    }

	public void backToMainMenu()
    {        
        SceneManager.LoadScene("MainMenu", LoadSceneMode.Single);
    }
}
