/*
 * Turns taps on five HUD throttle buttons into a gradual change of the fighter's speed.
 * processTouchPoint raycasts from the HUD camera, lights a bar of buttons matching the chosen
 * level, and sets engine pitch and a target speed. It then restarts the updateSpeed timer, which
 * nudges FighterController.speed toward that target until it gets there.
 */
using UnityEngine;
[System.Serializable]
public class EnginePowerController : MonoBehaviour {
	public Transform buttonPower100;
	public Transform buttonPower75;
	public Transform buttonPower50;
	public Transform buttonPower25;
	public Transform buttonPower10;
	public Camera cameraHUD;
	public SmoothFollow3D smoothFollow3D;
	public FighterController fighterController;
	public AudioSource engineSound;
	/// <summary>
	/// Indexed by the fighter number saved under currentFighter, so it needs an entry for every
	/// selectable fighter.
	/// </summary>
	public float[] listOfFighterSpeedFactor;
	Ray ray;
	RaycastHit raycastHit;
	int fighterIndex ;
	float newSpeed;
	bool speedUp;
	public   void Start (){
		fighterIndex = PlayerPrefs.GetInt("currentFighter");
	}

	/// <summary>
	/// Called every 0.15 s, it steps 0.1 in the direction fixed by speedUp and cancels itself once
	/// the speed reaches or passes the target; going from 5 to 9 takes 40 steps, about 6 seconds,
	/// and may end up to 0.1 above the target.
	/// </summary>
	public   void updateSpeed (){
		if(fighterController.speed<newSpeed&&speedUp)
		fighterController.speed += 0.1f;
		else if(fighterController.speed>newSpeed&&!speedUp)
		fighterController.speed-= 0.1f;
		else
	  	CancelInvoke("updateSpeed");
	 }
	
	public   void processTouchPoint (Vector2 touchPoint){
		ray = cameraHUD.ScreenPointToRay(touchPoint);
		// The hit transform is compared with each button in turn; a hit on anything else changes
		// nothing.
		if(Physics.Raycast(ray.origin ,ray.direction * 10, out raycastHit))
		{
			if(raycastHit.transform == buttonPower100)
			{
				buttonPower100.gameObject.renderer.enabled = true;
				buttonPower75.gameObject.renderer.enabled = true;
				buttonPower50.gameObject.renderer.enabled = true;
				buttonPower25.gameObject.renderer.enabled = true;
				// Target speed is a level multiplier times this fighter's factor: 9, 8, 7, 5 or 3
				// for the 100, 75, 50, 25 and 10 buttons, so a factor of 2 gives 18 at full power.
				newSpeed = 9*listOfFighterSpeedFactor[fighterIndex];
				engineSound.pitch = 1;
				// The direction is fixed now so updateSpeed knows when it has crossed the target.
				speedUp = fighterController.speed<newSpeed;			  
				// Cancelling first keeps a single ramp running when buttons are tapped quickly.
				CancelInvoke("updateSpeed");
				InvokeRepeating("updateSpeed",0 ,0.15f);
			}
			else if(raycastHit.transform == buttonPower75)
			{
				buttonPower100.gameObject.renderer.enabled = false;
				buttonPower75.gameObject.renderer.enabled = true;
				buttonPower50.gameObject.renderer.enabled = true;
				buttonPower25.gameObject.renderer.enabled = true;
				newSpeed = 8*listOfFighterSpeedFactor[fighterIndex];
				engineSound.pitch = .8f;
				speedUp = fighterController.speed<newSpeed;			  
				CancelInvoke("updateSpeed");
				InvokeRepeating("updateSpeed",0 ,0.15f);
			}
			else if(raycastHit.transform == buttonPower50)
			{
				buttonPower100.gameObject.renderer.enabled = false;
				buttonPower75.gameObject.renderer.enabled = false;
				buttonPower50.gameObject.renderer.enabled = true;
				buttonPower25.gameObject.renderer.enabled = true;
				newSpeed = 7*listOfFighterSpeedFactor[fighterIndex];
				engineSound.pitch = .6f;
				speedUp = fighterController.speed<newSpeed;			  
				CancelInvoke("updateSpeed");
				InvokeRepeating("updateSpeed",0 ,0.15f);
			}
			else if(raycastHit.transform == buttonPower25)
			{
				buttonPower100.gameObject.renderer.enabled = false;
				buttonPower75.gameObject.renderer.enabled = false;
				buttonPower50.gameObject.renderer.enabled = false;
				buttonPower25.gameObject.renderer.enabled = true;
				newSpeed = 5*listOfFighterSpeedFactor[fighterIndex];
				engineSound.pitch = .4f;
				speedUp = fighterController.speed<newSpeed;			  
				CancelInvoke("updateSpeed");
				InvokeRepeating("updateSpeed",0 ,0.15f);
			}
			else if(raycastHit.transform == buttonPower10)
			{
				// The lowest level turns every bar off; the 10 button's own renderer is never
				// changed.
				buttonPower100.gameObject.renderer.enabled = false;
				buttonPower75.gameObject.renderer.enabled = false;
				buttonPower50.gameObject.renderer.enabled = false;
				buttonPower25.gameObject.renderer.enabled = false;
				newSpeed = 3*listOfFighterSpeedFactor[fighterIndex];
				engineSound.pitch = .2f;
				speedUp = fighterController.speed<newSpeed;			  
				CancelInvoke("updateSpeed");
				InvokeRepeating("updateSpeed",0 ,0.15f);
			}
		}
	}
	public   void Update (){
		// On Android only the first touch that began this frame is handled; elsewhere a left mouse
		// press is used.
		if(Application.platform == RuntimePlatform.Android) {			 
			foreach (Touch touch in Input.touches) {			 
				if (touch.phase == TouchPhase.Began) {			 
					processTouchPoint(touch.position);
					break;
				} 
			}
		}
		else {
			if(Input.GetMouseButtonDown(0)) {
			processTouchPoint(Input.mousePosition);
			}
		}
	}
}
