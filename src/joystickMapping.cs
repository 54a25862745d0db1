/*
 * On Start, sets the sibling UICamera's first submit and cancel keys to gamepad buttons. iPhone
 * players get joystick buttons 14 and 13, and every other platform gets buttons 0 and 1. Nothing
 * happens when no UICamera is attached.
 */
using UnityEngine;

public class joystickMapping : MonoBehaviour {
    UICamera _uiCamera;

	// Use this for initialization
	void Start () {
        _uiCamera = GetComponent<UICamera>();
        if (_uiCamera != null)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                _uiCamera.submitKey1 = KeyCode.JoystickButton14;
                _uiCamera.cancelKey1 = KeyCode.JoystickButton13;
            }
            else
            {
                _uiCamera.submitKey1 = KeyCode.JoystickButton0;
                _uiCamera.cancelKey1 = KeyCode.JoystickButton1;
            }
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
