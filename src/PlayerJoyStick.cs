/*
 * Turns an on-screen touch joystick into movement of the player's character. Update finds the
 * player each frame, claims the first touch that lands on the joystick texture and tracks it by
 * finger id. moveJoyStick clamps that touch's offset from the rest position and picks a speed band
 * and a walk or run clip. moveHorseWithRotation then turns the player and moves its
 * CharacterController. Lifting every finger snaps the knob back and plays idle, and all input is
 * ignored while StaticVariables.game_Pause is set.
 */
using UnityEngine;

public class PlayerJoyStick : MonoBehaviour {
		
		public Transform player;
		private CharacterController controller;
		public GameObject MainCamera;
		private bool isMovingBackWard=false;
		private Vector3 joystickOrigionalpos;
		private Vector3 joyDelta;
		private Transform joyTrans;
		private bool isJoyStickTouched=false;
		private float distanceSpeed;
		private string[] AnimationClipsIdle;
		private string[] AnimationClipsWalk;
		private AudioScript mAudioScript;
		private int touchToWatch = -1;
		private int fingerId = -1;
		private float speed=1.0f;
		public float playerSpeed = 0.5f;
		public float maxJoyDelta = 0.05f;
		private int animIndex = 3;
		void Start()
		{
			joyTrans = transform;
			joystickOrigionalpos = transform.position;
			AnimationClipsIdle= new string[]{"idle", "idle", "idle", "idle", "idle", "idle"};
			AnimationClipsWalk = new string[]{"walk", "walk", "run"};
		}
		void Update () {
			
			player = GameObject.FindWithTag("Player").transform;
			controller = player.gameObject.GetComponent<CharacterController>();
			
			if (!StaticVariables.game_Pause)
			{
				// A new touch is claimed only while none is tracked; the index and finger id of
				// the first hit are stored.
				if (Input.touchCount > 0 && isJoyStickTouched == false)
				{
					for(int i = 0; i < Input.touchCount; i++)
					{
						if(guiTexture != null)
						{
							if(guiTexture.HitTest(Input.GetTouch(i).position))
							{				
								isJoyStickTouched = true;
								StaticVariables.isTouch = true;
								touchToWatch = i;
								fingerId = Input.GetTouch(i).fingerId;
								break;
							}
						}
						
					}
				}
				else if(Input.touchCount == 0 && isJoyStickTouched == true)
				{
					isJoyStickTouched = false;
					StaticVariables.isTouch= false;
					joyTrans.position = joystickOrigionalpos;
					touchToWatch = -1;
					StaticVariables.isHorseMoving=false;
					runIdleAnim();
				}
				
				
				
				// The watched finger's index moves down when an earlier finger lifts.
				for(int i = 0; i < Input.touchCount; i++)
					if(Input.GetTouch(i).fingerId == fingerId) touchToWatch = i;
				if(isJoyStickTouched == true && Input.touchCount > touchToWatch)
				{
					if(Input.GetTouch(0).position.x<Screen.width/2){
						joyTrans.position = moveJoyStick();
						moveHorseWithRotation();
					}
					else
					{
						isJoyStickTouched = false;
						joyTrans.position =joystickOrigionalpos;		
						runIdleAnim();		
					}}
				
			}
			
		}
		Vector3 moveJoyStick()
		{
			// Touch pixels are divided by the screen size, giving 0 to 1 coordinates that can be
			// compared with the joystick's rest position.
			float pos1 = Input.GetTouch(touchToWatch).position.x / Screen.width;
			float pos2 = Input.GetTouch(touchToWatch).position.y / Screen.height;

			// The offset is clamped to maxJoyDelta, e.g. an offset of (0.06, 0.08) has length 0.1
			// and is scaled down to (0.03, 0.04).
			Vector3 jTouch = Vector3.ClampMagnitude(new Vector3(pos1 - joystickOrigionalpos.x, pos2 - joystickOrigionalpos.y, 0), maxJoyDelta) + joystickOrigionalpos;
		
			// The vertical offset becomes the negated x and the horizontal offset becomes z, so
			// (0.03, 0.04) gives joyDelta (-0.04, 0, 0.03).
			joyDelta = new Vector3((jTouch.y - joystickOrigionalpos.y) * -1, 0, jTouch.x - joystickOrigionalpos.x);
			
			distanceSpeed = Vector3.Distance(jTouch, joystickOrigionalpos);
			
			// This reads the knob position from the previous frame, since the new one is assigned
			// only after this method returns.
			if(joyTrans.position.y < 0.11)
			{
				isMovingBackWard = true;
			}
			else{isMovingBackWard = false;}
			// With the default maxJoyDelta of 0.05 the distance never exceeds 0.05, so the speed 3
			// band needs a larger value set in the Inspector.
			if(distanceSpeed < 0.04 || isMovingBackWard)
			{
				speed = 1;
				runWalkAnim(1);
			}
			else if(distanceSpeed>= 0.04 && distanceSpeed <= 0.07)
			{
				speed =2;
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
			// Cycles the index through 3, 4 and 5, then 1 to 5 again; every entry names the same
			// clip.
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
				// The turn is applied per frame and is not scaled by frame time.
				player.Rotate (player.up * joyDelta.z * speed * 10); 
				// The -1 flips the negated x back. With joyDelta (-0.04, 0, 0.03), speed 2 and
				// playerSpeed 0.5, this moves forward at 0.6 and right at 0.45 units per second.
				controller.Move((player.forward * joyDelta.x - player.right * joyDelta.z) * playerSpeed *Time.deltaTime *(-1) * speed * 15);
				StaticVariables.isHorseMoving = true;
			}
		}
}
