using UnityEngine;

/// <summary>
/// Tells RobotHandler whether the movement joystick is in use.
/// </summary>
public class JSCommunicator : MonoBehaviour {

	public JoyStick moveJoystick;
	[HideInInspector]
	public bool isMoving;

	// Update is called once per frame
	void Update () {
		// The knob's offset from its rest position is zero only while it is let go.
		isMoving = moveJoystick.GetPosition() != Vector3.zero;
	}
}
