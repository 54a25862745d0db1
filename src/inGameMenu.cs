using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pause menu: freezes game time while shown, restores it when hidden, and loads scenes by name.
/// </summary>
public class inGameMenu : MonoBehaviour {

    GameObject pauseMenu;
    GameObject chkJoystick;
    public playerController p1Controller;

    // Use this for initialization
    void Start () 
	{
        // Find this game object
        pauseMenu = GameObject.Find("pauseMenu");
        chkJoystick = GameObject.Find("chkJoystick");
        // Throws if no "playerController" object with that component exists.
        p1Controller = GameObject.Find("playerController").GetComponent<playerController>();
        // hidden pause menu 
        pauseMenu.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () 
	{
	}


    public void Show()
    {
        // pause
        chkJoystick.GetComponent<Toggle>().isOn = p1Controller.joystickMode;
        // A timeScale of 0 stops scaled time, and Hidden sets it back to 1.
        Time.timeScale = 0;
        pauseMenu.SetActive(true);
    }

    public void Hidden()
    {
        // resume
        Time.timeScale = 1;
        pauseMenu.SetActive(false);
    }

    public void QuitGame()
    {
        // back to main menu
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
    }
    public void Replay()
    {
        Time.timeScale = 1;
        Application.LoadLevel("Test Stage");
    }
}
