/*
 * Routes menu input through Rewired instead of NGUI's own key and axis polling, and makes sure a
 * Rewired input manager exists. Awake points UICamera's key and axis delegates at functions that
 * always report nothing, so navigation comes only from the per-player scroll views. When no
 * manager is found, one is loaded from Resources and player 0 gets the keyboard; Start then calls
 * menuScript.CleanAndReassignJoystickPlayer. A debug overlay prints each player's stick and button
 * state.
 */
using UnityEngine;
using Rewired;

public class selecterCharacterInput : MonoBehaviour {

	public GameObject inputManager;
	public int maxPlayer = 3;

	// device name constant
	private static string _actionBottomRow1 = "UISubmit";
	private static string _actionBottomRow2 = "UICancel";	
	private static string _leftStickX = "UIHorizontal";
	private static string _leftStickY = "UIVertical";
	private static string _dPadX = "UIHorizontal";
	private static string _dPadY = "UIVertical";
	public bool debug = false;

	void Awake()
	{
		UICamera.GetKey = GetKey;
		UICamera.GetKeyDown = GetKeyDown;
		UICamera.GetKeyUp = GetKeyUp;
		UICamera.GetAxis = GetAxis;

		inputManager = GameObject.Find("Rewired Input Manager");

		if(inputManager == null)
		{			
			inputManager = Instantiate(Resources.Load("InputManager/Rewired Input Manager")) as GameObject;
			// Named to match the lookup above, so later Find calls locate this instance.
			inputManager.name = "Rewired Input Manager";
			
			maxPlayer = 3;
			
			Rewired.Player player = ReInput.players.GetPlayer ( 0 );
			
			if ( player != null )
				player.controllers.AddController ( Rewired.ReInput.controllers.GetController ( Rewired.ControllerType.Keyboard, 0 ), false );
				
				
		}	

	}

	// Use this for initialization
	public void Start ()
	{	
		menuScript.CleanAndReassignJoystickPlayer();
	}

	public void OnGUI()
	{
		
		if(debug &&  Rewired.ReInput.isReady )
		{
			string output = "Runtime Platform: " + Application.platform.ToString() + "\n";
			
			for(int i = 0; i < ReInput.players.playerCount; i ++)
			{
				Rewired.Player player = Rewired.ReInput.players.GetPlayer( i );
				
				Rect rect = new Rect(0f, 0f, 300f, 50f);
				
				Vector2 pivot = new Vector2(0f, 0f);
				rect.x = pivot.x + 5f;
				rect.y = Screen.height - 50f*i - rect.height - 60f;

				string prevMsg = output;
				
				// output keeps growing, so each player's label repeats every earlier player's
				// lines.
				output = prevMsg		
							 + "Joystick Axis: " + player.GetAxis( _leftStickX ) + ", " + player.GetAxis( _leftStickY ) + "\n"
				             + " Button 0 Status" + player.GetButton( _actionBottomRow1 ) + "\n"
				             + " Button 1 Status" + player.GetButton( _actionBottomRow2 );

				GUI.Label(rect, output);
			}			
		}
	}

	static bool GetKeyDown(KeyCode key)
	{
		return false;
		
	}
	

	static bool GetKey(KeyCode key)
	{
		return false;
	}


	static bool GetKeyUp(KeyCode key)
	{
		return false;
	}


	static float GetAxis(string name)
	{
		return 0;
	}


}
