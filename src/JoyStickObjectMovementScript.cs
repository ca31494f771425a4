using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class JoyStickObjectMovementScript : MonoBehaviour 
{
    public GameObject moveJoystickObject;
	private RobotHandler robotHandler;
    private JoyStick moveJoystick;
	public GameObject robot;
	float finalSpeed;
	public float jumpSpeed;
	int enemyLayer;
	int obstaclelayer;
	GameObject[] List_of_Animals;
	GameObject [] List_of_rabbit;
	GameObject [] List_of_goats;
	/// <summary>
	/// Must run before JumbButton_OnClick, which uses robot.
	/// </summary>
	public void InitializeJoystickMovingObject(GameObject r)
	{
		robot = r;
		robotHandler = robot.GetComponent<RobotHandler>();
	}
	// Use this for initialization
	void Start()
	{
        moveJoystick = moveJoystickObject.GetComponent<JoyStick>();
		character = GetComponent<CharacterController>();
		jumpButton.TouchDown_Click_Event += JumbButton_OnClick;
	}
	CharacterController character;
	Vector3 velocity;
	int hitCount;
	public DialogButton jumpButton;
	public bool run;
	public void JumbButton_OnClick(GameObject sender)
	{
		moveDirection.y = jumpSpeed;
    	robot.animation.CrossFade("Jump");
	}
	bool notify;
    // Update is called once per frame
    void Update()
    {
        // Speed follows the larger axis of the stick. An offset of (0.2, -0.8) with speed 5 gives
        // finalSpeed 4.
        Vector2 v2_abs = new Vector2(Mathf.Abs(moveJoystick.GetPosition().x), Mathf.Abs(moveJoystick.GetPosition().y));
        finalSpeed = speed * (v2_abs.x > v2_abs.y ? v2_abs.x : v2_abs.y);
		// Time.timeScale climbs back by 0.03 per frame and is capped at 1, only while the round is
		// live: a pause, game over or won round keeps it at 0. From 0.4 it takes 20 frames.
		if(Time.timeScale<1 && !MainGame.Instance.Game.isGamePaused && !MainGame.Instance.Game.isGameOver && !MainGame.Instance.Game.isLevelCompleted)
		{
			
			Time.timeScale+=0.03f;
			if(Time.timeScale>1)
			{
				Time.timeScale = 1;
			}
		}
		// Character Controller Movement
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		
		// Pulling down moves backward at the same speed.
		if(moveJoystick.GetPosition().y<0)
		{
			character.SimpleMove((forward) *-finalSpeed);
		}
		else
		{
			character.SimpleMove((forward)*finalSpeed);
		}
		// Turns by x degrees per frame, not scaled by deltaTime, so the turn rate follows frame
		// rate.
		transform.Rotate(0,moveJoystick.GetPosition().x,0);
		
		
		if (Input.GetButtonDown("Jump"))
		{ 
			moveDirection.y = jumpSpeed;
		}
		// Jumps and gravity use Move with a fixed 13 units/s² pull; horizontal motion goes through
		// SimpleMove above. Landing clears the fall speed, so a step off a ledge starts from rest.
		moveDirection.y -=13 * Time.deltaTime;
	   	character.Move(moveDirection*Time.deltaTime);
		if(character.isGrounded && moveDirection.y<0)
		{
			moveDirection.y = 0;
		}
    }
	public float speed = 5;
	bool canJump = true;
	Vector3 moveDirection = Vector3.zero;
	RaycastHit hit;
	float distance;
	public Camera hudcamera;
	bool show;
	public bool CheckRaycasting()
	{
		// Both casts start 0.45 above the pivot and reach 2.5 units. A hit below or ahead returns
		// true.
		Vector3 position = new Vector3(transform.position.x,transform.position.y+0.45f,transform.position.z);
		if (Physics.Raycast(position, transform.TransformDirection(Vector3.down), out hit, 2.5f))
		{
			return true;
		}
		else if (Physics.Raycast(position, transform.TransformDirection(Vector3.forward), out hit, 2.5f))
		{
			Debug.Log("Hit Tag "+hit.transform.tag);
			return true;
		}
		else 
		{
			return false;
		}
	}
	
	public void mover()
	{
	}	
}
