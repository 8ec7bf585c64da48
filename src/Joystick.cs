using UnityEngine;
[System.Serializable]
public class Joystick : MonoBehaviour {
	public static Vector2 position;
	int fingerId = -1;

	public   void Update (){
		Rect inset = guiTexture.pixelInset;
		foreach (Touch touch in Input.touches) {
			// The finger that begins on the texture holds the stick until it ends.
			if(touch.phase == TouchPhase.Began && guiTexture.HitTest(touch.position))
			fingerId = touch.fingerId;
			if(touch.fingerId != fingerId)
			continue;
			if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
				fingerId = -1;
				position = Vector2.zero;
			}
			else{
				// The offset from the texture's centre over half its size, -1 to 1 on each axis.
				position.x = Mathf.Clamp((touch.position.x-inset.x-inset.width/2)/(inset.width/2), -1, 1);
				position.y = Mathf.Clamp((touch.position.y-inset.y-inset.height/2)/(inset.height/2), -1, 1);
			}
		}
	}
}
