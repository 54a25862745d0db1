// Stand-in for Easy Touch Controls' ETCInput (the on-screen joystick and buttons): there is no
// touch screen here, so its axes and buttons read the engine's input state of player 0.
using UnityEngine;

public static class ETCInput
{
	public static float GetAxis(string axisName) { return Input.Axis(0, axisName); }
	public static bool GetButton(string buttonName) { return Input.Button(0, buttonName); }
}
