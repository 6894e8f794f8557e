/*
 * Drives the player from the joystick texture, using touch on Android and iOS and the left mouse
 * button elsewhere. On mobile, Update rescans the touches each frame and keeps the joystick active
 * only while a touch lies on the texture, recording that touch's position. On other platforms a
 * press on the texture starts the drag and releasing the button stops it. While active,
 * moveJoyStick turns the clamped pointer offset into a speed band and clip, and
 * moveHorseWithRotation turns the player and moves it straight forward or back.
 */
using UnityEngine;

public class PlayerJoyStickMouse : MonoBehaviour {

	public Transform player;
	public bool isMovingBackWard=false;
	private Vector3 joystickOrigionalpos;
	private Vector3 joyDelta;
	private Transform joyTrans;
	private bool isJoyStickTouched=false;
	private float distanceSpeed;
	public GameObject MainCamera;
	private string[] AnimationClipsIdle;
	private string[] AnimationClipsWalk;
	private Vector3 TouchPosition;
	private CharacterController controller;
	private int fingerId;
	private AudioScript mAudioScript;
	private int animIndex = 3;
	private float speed=1;	
	public float playerSpeed = 0.5f;
	public float maxJoyDelta = 0.05f;
	
	
	void Start()
	{
		joyTrans = transform;
		joystickOrigionalpos = transform.position;
		AnimationClipsIdle= new string[]{"idle", "idle", "idle", "idle", "idle", "idle"};
		AnimationClipsWalk = new string[]{"walk", "walk", "run"};
	}
	void Update () {
		player = GameObject.FindWithTag("Player").transform;
		controller = player.GetComponent<CharacterController>();	
		
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{			
			// This is cleared every frame, so the joystick stays active only while some touch is
			// over the texture in this frame.
			isJoyStickTouched = false;
		for(int i = 0; i < Input.touchCount; i++)
		{
			if(guiTexture != null)
			{
				// Only the first touch over the texture is taken, and its position and finger id
				// are kept.
				if(guiTexture.HitTest(Input.GetTouch(i).position) && isJoyStickTouched==false)
				{
					TouchPosition = Input.GetTouch(i).position;
					isJoyStickTouched = true;
					fingerId= Input.GetTouch(i).fingerId;			
				}
			}
			// Releasing the recorded finger resets the knob and plays idle; fingerId becomes -1,
			// so no later touch can match it.
			if(Input.GetTouch(i).phase == TouchPhase.Ended)
			{
				if(Input.GetTouch(i).fingerId == fingerId)
				{				
					isJoyStickTouched = false;
					joyTrans.position = joystickOrigionalpos;
					fingerId=-1;
					StaticVariables.isHorseMoving=false;
					runIdleAnim();
				}
			}
		}
		}
		else
		{
			if(Input.GetMouseButtonDown(0))
			{
				if(guiTexture != null)
				{
					if(guiTexture.HitTest(Input.mousePosition))
					{				
						isJoyStickTouched = true;
					}
				}
			}
			else if(Input.GetMouseButtonUp(0))
			{
				isJoyStickTouched = false;
				joyTrans.position = joystickOrigionalpos;
				StaticVariables.isHorseMoving=false;
				runIdleAnim();
			
			}
		}

		
		if(isJoyStickTouched)
		{
			joyTrans.position = moveJoyStick();
			moveHorseWithRotation();
		}
		
	}
	
	Vector3 moveJoyStick()
	{
		// The mouse position is the default; on mobile the stored touch position replaces it.
		float pos1 = Input.mousePosition.x / Screen.width;
		float pos2 =Input.mousePosition.y / Screen.height;
			if (Application.platform == RuntimePlatform.Android|| Application.platform == RuntimePlatform.IPhonePlayer) 
			{
				 pos1 = TouchPosition.x / Screen.width;
				 pos2 =TouchPosition.y / Screen.height;
			}
		// Offsets longer than maxJoyDelta are scaled back to it; joyDelta then holds the negated
		// vertical offset in x and the horizontal offset in z.
		Vector3 jTouch = Vector3.ClampMagnitude(new Vector3(pos1 - joystickOrigionalpos.x, pos2- joystickOrigionalpos.y, 0), maxJoyDelta) + joystickOrigionalpos;
		joyDelta = new Vector3((jTouch.y - joystickOrigionalpos.y) * -1, 0, jTouch.x - joystickOrigionalpos.x);
		distanceSpeed = Vector3.Distance(jTouch, joystickOrigionalpos);
		// This uses the previous frame's knob position, since the new one is assigned after this
		// method returns; a knob below 0.11 selects backward movement.
		if(joyTrans.position.y < 0.11)
		{
			isMovingBackWard = true;
		}
		else{isMovingBackWard = false;}

		// Backward movement always uses the slowest band, 0.5. Otherwise a distance of 0.04 to
		// 0.07 gives 1.5, and anything above 0.07 gives 3, which the default maxJoyDelta of 0.05
		// cannot reach.
		if(distanceSpeed <  0.04 || isMovingBackWard)
		{
			speed = 0.5f;
			runWalkAnim(1);
	
		}
		else if(distanceSpeed >= 0.04 && distanceSpeed <= 0.07)
		{
			speed =1.5f;
			runWalkAnim(0);
		}
		else if(distanceSpeed >0.07)
		{
			speed =3;
			runWalkAnim(2);
		}
		return jTouch;
	}	
	public void runIdleAnim()
	{
		// Cycles the index through 3, 4 and 5, then 1 to 5; every entry names the same clip.
		if(!StaticVariables.isHorseAnimatingJumporRearUp)
		{
			player.animation.Play(AnimationClipsIdle[animIndex]);
			animIndex++;		
			if(animIndex>5)
			{
				animIndex=1;
			}
		}
	}
	public void runWalkAnim(int animIndexX)
	{
		if(!StaticVariables.isHorseAnimatingJumporRearUp)
		{
			player.animation.Play(AnimationClipsWalk[animIndexX]);
		}
	}
	public void moveHorseWithRotation()
	{
		if (!StaticVariables.isStandAnimRunning) 
		{
			// Turns by joyDelta.z*speed*10 degrees each frame, e.g. 0.03*1.5*10 = 0.45 degrees,
			// not scaled by frame time.
			player.Rotate (player.up * joyDelta.z * speed * 10);
			// Move takes a displacement, so both ways move at playerSpeed*speed units per second,
			// e.g. 0.5*1.5 = 0.75 forward and 0.5*0.5 = 0.25 backward.
			if(isMovingBackWard)
				controller.Move (player.TransformDirection (Vector3.forward * Time.deltaTime * playerSpeed *speed *(-1)));
			else
				controller.Move (player.TransformDirection (Vector3.forward * Time.deltaTime * playerSpeed *speed)); 
			StaticVariables.isHorseMoving = true;
		}
	}

}
