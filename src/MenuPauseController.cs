using UnityEngine;
[System.Serializable]
public class MenuPauseController : MonoBehaviour {
	bool displayMenu;

	public   void show (bool display){
		displayMenu = display;
		// The shown menu pauses the game; hiding it lets the game run again.
		if(display)
		Time.timeScale = 0;
		else
		Time.timeScale = 1;
	}

	public   void OnGUI (){
		if(!displayMenu)
		return;
		// Sized for a 320-pixel-high screen and scaled, as the main menu's buttons are.
		float scaleRate = Screen.height/320f;
		float buttonWidth = 220*scaleRate;
		float buttonHeight = 60*scaleRate;
		float buttonX = (Screen.width-buttonWidth)/2;
		float buttonY = (Screen.height-buttonHeight*2)/2;
		if(GUI.Button(new Rect(buttonX,buttonY, buttonWidth, buttonHeight),"Restart")){
			Time.timeScale = 1;
			Application.LoadLevel(1);
		}
		if(GUI.Button(new Rect(buttonX,buttonY+buttonHeight, buttonWidth, buttonHeight),"Main Menu")){
			Time.timeScale = 1;
			Application.LoadLevel(0);
		}
	}
}
