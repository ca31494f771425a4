/*
 * Draws a crosshair at the screen centre on each GUI pass, using the on-target texture while
 * onTarget is set; it draws nothing until isGameStarted is set, or while the game is paused, over
 * or its level completed.
 */
using UnityEngine;

public  class CrosshairHandler : MonoBehaviour {
	
	public float delta_y;
	public Texture2D CrosshairImg;	
	public Texture2D CrosshairImg_onTarget;	
	[HideInInspector]
	public bool onTarget;
	public bool isGameStarted;
	
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private void OnGUI()
	{
		if(!isGameStarted || MainGame.Instance.Game.isGamePaused || MainGame.Instance.Game.isGameOver || MainGame.Instance.Game.isLevelCompleted)
			return;	
		
				
		if(onTarget)
		{				
			// The texture is drawn at a quarter of its pixel size, centred horizontally; width/4
			// is integer division, so a 130-pixel texture gives 32 pixels with its left edge 16
			// pixels left of centre. delta_y moves it down, since GUI y grows downward.
			GUI.DrawTexture(new Rect(Screen.width*0.5f-CrosshairImg_onTarget.width/4*0.5f, 
				                     Screen.height*0.5f-CrosshairImg_onTarget.height/4*0.5f+delta_y,
				                     (CrosshairImg_onTarget.width/4),	
				                     (CrosshairImg_onTarget.height/4)), 
				                     CrosshairImg_onTarget);

		}
		else
		{
			GUI.DrawTexture(new Rect(Screen.width*0.5f-CrosshairImg.width/4*0.5f, 
				                     Screen.height*0.5f-CrosshairImg.height/4*0.5f+delta_y,
				                     (CrosshairImg.width/4),	
				                     (CrosshairImg.height/4)), 
				                     CrosshairImg);			
		}	
	}
}
