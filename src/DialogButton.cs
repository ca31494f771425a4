/*
 * Turns a sprite into a button: each frame it casts a ray through the pointer from a camera, which
 * is the one tagged HUDCamera unless one is set, and a press that starts on its own collider shows
 * texture2. When that press is released over the same collider, it swaps back to texture1 and
 * raises TouchDown_Click_Event with its GameObject. Touches drive it on Android and mouse button 0
 * drives it elsewhere, with selected and isTouchDown carrying a press across frames. Start can
 * first rescale and shift it for the screen's aspect ratio, then reads its SpriteRenderer.
 */
using UnityEngine;
using System;

public class DialogButton : MonoBehaviour {
	public event Action<GameObject> TouchDown_Click_Event;
	
	
	public Sprite texture1;
	public Sprite texture2;
	public bool hasTexture;
	
	private bool isActive = true;
	/// <summary>
	/// isTouchDown and selected are set together when a press begins on this button; the release
	/// handling runs only while selected is non-null.
	/// </summary>
	private bool isTouchDown = false;
	private bool disabled = false;
	
	private SpriteRenderer render;					
	public float offsetX=0.5f;
	public float offsetY=0.5f;
	public bool MultiresPosition=true;
	public bool MultiresScale=true;
	

	/// <summary>
	/// This is the reference resolution for the layout; makeMultiresolution gives a factor of
	/// exactly 1 on a 960 by 640 screen.
	/// </summary>
	public int DefaultScreenHeight=640; 
	public int DefaultScreenWidth=960; 
	
	
	public Camera cam;
	private Transform selected;
	private float px;
	private float py;
	
	public int Tagging;
	
	
	
	
	public bool maintainAspectRation;
	
	
	
	
	void Start()
	{
		
	
		if(cam==null){
			cam=GameObject.FindGameObjectWithTag("HUDCamera").GetComponent<Camera>();
		}	
		
		if(MultiresScale && MultiresPosition){
			makeMultiresolution(true,true);
		}
		else if(MultiresPosition){
			makeMultiresolution(false,true);
		}
		else if(MultiresScale){
			makeMultiresolution(true,false);
		}
	


		// These are read after makeMultiresolution, so px and py hold the already adjusted scale.
		px=transform.localScale.x;
		py=transform.localScale.y;				
		
		// Normal and Selected use render, so with hasTexture set they need Start to have run
		// first.
		render=(SpriteRenderer)gameObject.GetComponent<SpriteRenderer>().renderer;
		
		
		
	
	}
	
	public void  SetActive(bool s)
	{	
		isActive = s;
	}
	
	public bool  GetActive()
	{
		return isActive;
	}
	
	public void  SetDisable(bool s)
	{	
		disabled = s;
	}
	
	public bool  isDisabled()
	{
		return disabled;
	}
	
	
	
	public void  Normal()
	{
		if(hasTexture)
		{
			render.sprite = texture1;
		}
	}
	
	public void  Selected()
	{
		if(hasTexture)
		{
			render.sprite = texture2;
		}
	}
	
	void Update()
	{		
		if(isActive)
		{
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		   
		    RaycastHit hit;	
			
			Vector2 mouse = new Vector2(Input.mousePosition.x , Screen.height - Input.mousePosition.y) ;
							
			if(Application.platform == RuntimePlatform.Android)				
			{
				
				for (int i = 0; i < Input.touchCount; ++i) 
				{
					Touch touch = Input.GetTouch(i);
					ray = cam.ScreenPointToRay(touch.position);
					
					if (touch.phase == TouchPhase.Began  )
					{
						if (Physics.Raycast(ray, out hit, 100f))
						{
							if (hit.collider.transform == transform)
							{						
								selected = transform;
								isTouchDown=true;
								// disabled only stops the sprite swaps; the click check on release
								// does not read it.
								if(!disabled && hasTexture)
								{
									render.sprite = texture2;
								}
							}
						}			
					}
					
					if (touch.phase == TouchPhase.Moved && selected != null && !disabled)
					{		
						// While the press stays on the same collider the pressed sprite is
						// reapplied; moving off it does not restore texture1 here.
						if (Physics.Raycast(ray, out hit, 100f))
						{					
							if (selected == hit.collider.transform && isTouchDown )
							{
								if(hasTexture)
								{
									render.sprite = texture2;
								}	
								
							}	 
						}					 
					}
					else if (touch.phase == TouchPhase.Ended  && selected != null )
					{	
						
						if(isTouchDown)
						{
							isTouchDown=false;	
							if(!disabled && hasTexture)
							{
								render.sprite = texture1;
							}
							
						}	
						
					
						// The click fires only if the release ray hits the collider the press
						// began on; selected is cleared either way, so sliding off before lifting
						// cancels the click.
						if (Physics.Raycast(ray, out hit, 100f))
						{					
							if (TouchDown_Click_Event != null  && selected == hit.collider.transform )
							{						
								TouchDown_Click_Event(transform.gameObject);
							}
						}							
						selected = null;
					}
				}
			}
			else
			{
				// The mouse path repeats the touch path, with button down, held and up in place of
				// the Began, Moved and Ended phases.
				if (Input.GetMouseButtonDown(0))
				{
					if (Physics.Raycast(ray, out hit, 100f))
					{
						if (hit.collider.transform == transform)
						{						
							selected = transform;
							isTouchDown=true;
							if(!disabled && hasTexture)
							{
								render.sprite = texture2;
							}
						}
					}			
				}
				
				if (Input.GetMouseButton(0) && selected != null && !disabled)
				{		
					if (Physics.Raycast(ray, out hit, 100f))
					{					
						if (selected == hit.collider.transform && isTouchDown )
						{
							if(hasTexture)
							{
								render.sprite = texture2;
							}	
							
						}	 
					}					 
				}
				else if (Input.GetMouseButtonUp(0) && selected != null )
				{	
					
					if(isTouchDown)
					{
						isTouchDown=false;	
						if(!disabled && hasTexture)
						{
							render.sprite = texture1;
						}
						
					}	
					
				
					if (Physics.Raycast(ray, out hit, 100f))
					{					
						if (TouchDown_Click_Event != null  && selected == hit.collider.transform )
						{						
							TouchDown_Click_Event(transform.gameObject);
						}
					}							
					selected = null;
				}
			
			}
		}
			
	}
	
	Rect createRect( )
	{
		// Builds a GUI-space rect centred on the button's projected screen position, flipping y
		// because GUI y grows downward, with sizes passed through Utils.getX and Utils.getY.
		return new Rect( 
		                cam.WorldToScreenPoint ( transform.position ).x - Utils.getX(render.sprite.rect.width) / 2f,
		                Screen.height - cam.WorldToScreenPoint(transform.position).y - Utils.getY( render.sprite.rect.height) / 2f,
		                Utils.getX(render.sprite.textureRect.width ),
		                Utils.getY(render.sprite.textureRect.height ));
	}
	
	
	/// <summary>
	/// The parameters hide the fields of the same name, so Start passes the field values in.
	/// cur_height takes Screen.width and cur_width takes Screen.height, so the factor is (640/960)
	/// times width over height: on 1280 by 720 that is 0.667 × 1.778 ≈ 1.185, which turns a scale
	/// of 1 into 1.185.
	/// </summary>
	public void makeMultiresolution(bool MultiresScale, bool MultiresPosition)
	{
	
		float cur_height= Screen.width;
		float cur_width= Screen.height;	

		
		float cur_scaleX=transform.localScale.x;
		float cur_scaleY=transform.localScale.y;
		
		float new_scaleX=(cur_scaleX * DefaultScreenHeight/DefaultScreenWidth) *(cur_height/cur_width);

		float new_scaleY=(cur_scaleY * DefaultScreenHeight/DefaultScreenWidth) *(cur_height/cur_width);

				
		
		if(MultiresScale)
		{
			// Without maintainAspectRation only the x scale changes, so the sprite widens or
			// narrows alone.
			if(!maintainAspectRation)
			{
				transform.localScale = new Vector3(new_scaleX,transform.localScale.y, transform.localScale.z);
			}
			else
			{
				transform.localScale = new Vector3(new_scaleX,new_scaleY, transform.localScale.z);
			}
		}
						
		
	
		if(MultiresPosition)
		{
			// Only the x position is scaled, by the same factor: an x of 3 becomes about 3.56 on a
			// 1280 by 720 screen, while y and z stay.
			float	new_position=(transform.localPosition.x * DefaultScreenHeight/DefaultScreenWidth) *(cur_height/cur_width);
			transform.localPosition = new Vector3(new_position, transform.localPosition.y, transform.localPosition.z);
		}
		
		
			
	}
	
	

}
