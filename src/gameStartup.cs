/*
 * Logs an initialization message, then loads MainMenu2, replacing every open scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using CharController;

public class gameStartup : MonoBehaviour {
	public string mountName = "saveData";
	
	void Start () {
		initialize();
		SceneManager.LoadScene("MainMenu2", LoadSceneMode.Single);
	}
	
	private void initialize () {
		Debug.Log("Initializing Game.. \n");
	}

}
