/*
 * Turns touch input into first-person aiming, movement, jumping, shooting and zooming. Awake
 * fetches the motor and gun components. Start lays out touch regions sized from the screen. Update
 * reads those regions each frame while the game is running and forwards the results to the motor
 * and gun.
 */
using UnityEngine;

[RequireComponent(typeof (FPSController))]
public class FPSInputController : MonoBehaviour 
{
	private GunHanddle gunHanddle; //guns
	
	// Variables
	private FPSController FPSmotor;
	private TouchScreenVal touchMove;
	private TouchScreenVal touchAim;
	private TouchScreenVal touchShoot;
	private TouchScreenVal touchZoom;
	private float SW,SH;
	//---------------------------------------------------------------
	private void Start()
	{
		SW = Screen.width;
		SH = Screen.height;
		if(!pauseGame.p &&!TargetMovement.gameOver && AttackerMovement.level_b && !TargetMovement.WolfAttack){
			Application.targetFrameRate = 60;
			// The left half of the screen does double duty: dragging there aims, touching there
			// moves.
			touchMove = new TouchScreenVal(new Rect(0,0,Screen.width/2,Screen.height));
			touchZoom = new TouchScreenVal(new Rect(SW*0.85f,SH*0.4f,SW*0.15f,SH*0.23f));
			// The height uses SW, so the shoot button is square; on a 1920-wide screen it is 288
			// by 288 pixels, starting at x 1536.
			touchShoot = new TouchScreenVal(new Rect(SW*0.8f,SH*0.1f,SW*0.15f,SW*0.15f));
		}
	}
	//---------------------------------------------------------------

	void Awake(){
		// Get the reference to the character's motor
		FPSmotor = GetComponent<FPSController>();
		gunHanddle = GetComponent<GunHanddle>();
	}
	//---------------------------------------------------------------
	
	void Update(){
		if(!pauseGame.p && !TargetMovement.gameOver && AttackerMovement.level_b && !TargetMovement.WolfAttack && !AttackerMovement.showObjective){

		Vector2 directionVector = touchMove.OnDragDirection(true);
		FPSmotor.Aim(directionVector);
		
		Vector2 directionVector2 = touchMove.OnTouchDirection(false);
		FPSmotor.Move(new Vector3(directionVector2.x, 0, directionVector2.y));
		
		FPSmotor.Jump(Input.GetButton("Jump"));
			if(touchShoot.OnTouchPress() && !TargetMovement.WolfAttack){
				gunHanddle.Shoot();
				// Shot pitch follows the time scale, so slow motion deepens the sound, but it
				// never drops below 0.5.
				audio.pitch = Time.timeScale;
				if(audio.pitch < 0.5f){
					audio.pitch = 0.5f;
				}
			}

			if(touchZoom.OnTouchPress()){
				gunHanddle.Zoom();
			}
		}
	
	}

}
