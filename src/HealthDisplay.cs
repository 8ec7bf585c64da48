/*
 * Polls the player's HealthScript ten times a second and shows the value as armor text. When
 * health reaches zero it shuts down the flight HUD. Three seconds later it shows the pause menu as
 * a restart screen and requests an interstitial ad.
 */
using UnityEngine;
[System.Serializable]
public class HealthDisplay : MonoBehaviour {
	public GameObject cameraHUD;
	public MenuPauseController menuPauseController;
	public GameObject aguler;
	public GameObject altimeter;
	public GameObject panelHUD;
	public GameObject playerPlaneObject;
	public HealthScript health;
	public bool displayRestart;
	public TextMesh text3dHealth;
	public SmoothFollow3D smoothFollow3D;
	public Transform joystick;
	public   void Start (){
		displayRestart = false;
		// Time.timeScale is shared across scenes, so it is set back to 1 when this scene starts.
		Time.timeScale = 1;
		if(playerPlaneObject==null)
		playerPlaneObject = GameObject.FindGameObjectWithTag("Player");
		health = playerPlaneObject.GetComponent("HealthScript") as HealthScript;
		InvokeRepeating("update",0,.1f);
	}
	
	public   void update (){
		// At zero health the poll stops, so only one delayed restart is queued.
		if(health.health<=0){
		  CancelInvoke("update");
		  ReticuleController.sharedInstance().deactivate();
		  aguler.SetActiveRecursively(false);
		  altimeter.SetActiveRecursively(false);
		  smoothFollow3D.enabled = false;
		  text3dHealth.text = "ARMOR: 0%";
		  Invoke("startAfter1second",3);	
		}
		else	
		  text3dHealth.text = "ARMOR: "+health.health+"%";
	}
	
	public   void startAfter1second (){
		displayRestart = true;
		cameraHUD.SetActiveRecursively(false);
		menuPauseController.show(true);
	  	aguler.SetActiveRecursively(false);
		joystick.gameObject.SetActiveRecursively(false);
		
		Vector3 panelPosition = panelHUD.transform.position;
	  	// =+9999 assigns positive 9999, moving the panel far off screen rather than shifting it.
	  	panelPosition.x=+9999;
		panelHUD.transform.position = panelPosition;
		AdMobUIManager.sharedInstace().showInterstital();	
	}
}
