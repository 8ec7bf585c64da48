/*
 * Draws the main menu with immediate-mode GUI: a full-screen backdrop and buttons to start the
 * game or open missions. Awake scales the constructor's 320-pixel-high layout to the real screen
 * and stacks the buttons centred.
 */
using UnityEngine;
[System.Serializable]
public class MainMenu : MonoBehaviour {
	public GUISkin guiSkin;
	public GUISkin guiSkin_480x320;
	public bool displayLoading;
	public Texture menuTexture;
	float buttonsOffsetX;
	float buttonsOffsetY;
    float buttonWidth;
    float buttonHeight;
	float labelWidth;
	float labelHeight;
	
	float buttonStartGameX;
	float buttonStartGameY;
	
	float buttonMissionsX;
	float buttonMissionsY;

	float buttonMoreGamesX;
	float buttonMoreGamesY;
	
	float labelBestTravelX;
	float labelBestTravelY;
	
	float defaultScreenHeight;
	GUISkin defaultSkin;
	public MainMenu (){
		buttonsOffsetX = 15;
		buttonWidth = 220;
        buttonHeight = 60;	
		labelWidth =300;
		labelHeight =35;
		labelBestTravelX = 10;
		defaultScreenHeight = 320;
	}
	
	public virtual void Awake (){
		// On a 640-pixel screen the scale is 2: buttons become 440 by 120, the first sits at
		// y=(640-240)/2=200 and the next at 320.
		float scaleRate = Screen.height/defaultScreenHeight;
		buttonWidth*= scaleRate;
		buttonHeight*= scaleRate;
		buttonsOffsetX*= scaleRate;
		buttonsOffsetY*= scaleRate;
		
		buttonStartGameX = (Screen.width-buttonWidth)/2;
		buttonStartGameY = (Screen.height-buttonHeight*2)/2 + buttonsOffsetY;
		buttonMissionsX = buttonStartGameX;
		buttonMissionsY = buttonStartGameY+buttonHeight;	
		buttonMoreGamesX = buttonStartGameX;
		buttonMoreGamesY = buttonMissionsY+buttonHeight;	
			
		labelWidth*= scaleRate;
		labelHeight*= scaleRate;
		labelBestTravelY =Screen.height-labelHeight;
			
		
		// Screens taller than 320 pixels use guiSkin; smaller ones use guiSkin_480x320.
		if(Screen.height>defaultScreenHeight)
		defaultSkin = 	guiSkin;
		else
		defaultSkin = guiSkin_480x320;
	}
	
	public   void OnGUI (){
		GUI.skin = defaultSkin;		
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),menuTexture,ScaleMode.StretchToFill, true, 0 ); 
		if(displayLoading)		{
		  // While loading, a full-screen button shows the message, and level 1 is loaded on every
		  // GUI pass until the scene changes.
		  if(GUI.Button(new Rect(0, 0, Screen.width,Screen.height),"Loading Game...")){}
		  Application.LoadLevel(1);
		}
		else
		{
		 if(GUI.Button(new Rect(buttonStartGameX,buttonStartGameY, buttonWidth, buttonHeight),"Start Game")){
			// Setting the flag instead of loading here lets the loading screen draw first.
			displayLoading = true;	
		 }
		
		 if(GUI.Button(new Rect(buttonMissionsX,buttonMissionsY, buttonWidth, buttonHeight),"Missions")){
			// Missions loads level 2 straight away, with no loading screen.
			Application.LoadLevel(2);
		 }
		}
	}
}
