/*
 * Resizes and places the background HUD texture once, in Awake, for screens of different heights.
 */
using UnityEngine;
[System.Serializable]
public class HUDController : MonoBehaviour {
	public GUITexture backbroundHUD;
	float defaultScreenHeight;
	public HUDController(){
		defaultScreenHeight = 320;
	}
	public virtual void Awake (){
		// Scale is relative to a 320-pixel-high layout: at 640 pixels it is 2, so an inset x of 10
		// becomes 20.
		float scaleRate = Screen.height/defaultScreenHeight;
		if(Screen.height>defaultScreenHeight)
		{
			// Rect is a struct, so each change is made on a copy and written back to pixelInset.
			Rect widenedInset = backbroundHUD.pixelInset;
			widenedInset.width = 350;
			backbroundHUD.pixelInset = widenedInset;
		}
		
		Rect scaledInset = backbroundHUD.pixelInset;
		scaledInset.x=scaledInset.x*scaleRate;
		backbroundHUD.pixelInset = scaledInset;
		Rect placedInset = backbroundHUD.pixelInset;
		placedInset.y=Screen.height-placedInset.height;
		backbroundHUD.pixelInset = placedInset;
	}
	
	public   void Update (){
		
	}
}
