/*
 * A debug scene's UI controls: an AudioSource extension swaps the playing clip, and a
 * MonoBehaviour wired to sliders, a popup list and a text input spawns enemies or allies, rewrites
 * a character's level in its saved JSON, and pauses or resumes play around a menu. Level changes
 * read a level table from the GameData/ resource folder through dataFileHandler, apply it with
 * CharacterControl and write the character's JSON back.
 */
using UnityEngine;
using CharController;
using FileHandler;
namespace DebugScene{
	public static class MusicExtensions{
		/// <summary>
		/// Assigning the clip and then calling Play restarts playback from the beginning of the new
		/// clip, even if another clip was playing.
		/// </summary>
		public static void changeMainMusic(this AudioSource source, AudioClip clip){
			source.clip = clip;
			source.Play ();
		}
	}

	public class debugScene : MonoBehaviour {
		public GameObject menu;
		public GameObject PlayerController;
		public GameObject enemySpawnPoint;
		public GameObject allySpawnPoint;
		public UISlider enemySlider;
		public UISlider allySlider;
		public UIPopupList popupCharacter;
		public UIInput inputLevel;

		public void createEnemy(){
			btnCreateEnemy ddObj = new btnCreateEnemy ();
			GameObject dd = Instantiate (Resources.Load ("myPrefabs/enemy"), enemySpawnPoint.transform.position, Quaternion.identity) as GameObject; 
			ddObj.prefab = dd;
			ddObj.spPoint = enemySpawnPoint;
			// The count is the slider value times ten, truncated, so 0.57 gives 5 and a full
			// slider gives 10.
			ddObj.OnClick ((int)(enemySlider.value*10));
		}
		public void createAlly() {
			btnCreateAllies ddObj = new btnCreateAllies (); 
			GameObject dd = Instantiate (Resources.Load("myPrefabs/ally"), enemySpawnPoint.transform.position, Quaternion.identity) as GameObject;
			ddObj.prefab = dd;
			ddObj.spPoint = allySpawnPoint;
			ddObj.createAlly((int)(allySlider.value*10));
		}

		public void setCharacterLevel(){
			changeCharacterLevel ();
		}

		/// <summary>
		/// A non-numeric level input becomes 0. The returned message is the same whichever path
		/// runs.
		/// </summary>
		public string changeCharacterLevel(){


			CharacterLevelData[] tmpD;
			CharacterControl _charControl = new CharacterControl ();
			string charaName = popupCharacter.value;
			int level = 0;
			if (!int.TryParse (inputLevel.value, out level)) {
				level = 0;
			}

				var _fileHandler = new dataFileHandler ();
				_fileHandler.SetFilePath (SaveFilePath.ResourcesPath);

				tmpD = _fileHandler.Load<CharacterLevelData[]> (charaName,false);

				_charControl.saveMode = SaveFileMode.text;

				// The JSON load returns a new object that replaces the empty CharacterControl, so
				// the text save mode set just before only matters if the load uses it.
				_charControl = _charControl.loadJSON(charaName + ".json");
				_charControl.setCharacterData(tmpD, level);
				_charControl.saveJSON(charaName + ".json");
				Debug.Log("Change " + charaName + " Level to: " + level);

			return "Change Level done.";
		}

		public void quit(){
			Application.LoadLevel("MainMenu");
		}
		public void showMenu(){

			playerController player = PlayerController.GetComponent<playerController>();
			// A time scale of 0 freezes time-scaled updates while the menu is open. It is set even
			// when menu is null.
			Time.timeScale = 0;
			if(menu != null){
				player.hideJoystick = true;
				menu.SetActive (true);
			}
		}
		public void closeMenu(){
			playerController player = PlayerController.GetComponent<playerController>();
			// Play resumes at 1.35 times normal speed, not 1.
			Time.timeScale = 1.35f;
			if(menu != null){
				player.hideJoystick = false;
				menu.SetActive (false);
			}
		}
	}
}
