/*
 * Treats the player as crashed when a surface on layerMask lies less than minimalHeight below this
 * object.
 */
using UnityEngine;
[System.Serializable]
public class HeightController : MonoBehaviour {
	public float minimalHeight;
	public Camera currentCamera;
	public LayerMask layerMask;
	
	Vector3 targetPoint;
	
   
	public   void LateUpdate (){		
		targetPoint = new Vector3(transform.position.x, transform.position.y-minimalHeight, transform.position.z);
		RaycastHit hit = new RaycastHit();
		// The line is minimalHeight long, so with 5, a surface 3 below is hit at distance 3 and
		// sets the player's health to -1.
		if(Physics.Linecast(transform.position,targetPoint,out hit, layerMask)){
			if(hit.distance<minimalHeight){
				PlayerPlaneControl.sharedInstance().healthScript.health = -1;
			}
		}
	}

	
	/// <summary>
	/// Draws the same probe line in the editor.
	/// </summary>
	public virtual void OnDrawGizmosSelected (){
		targetPoint = new Vector3(transform.position.x, transform.position.y-minimalHeight, transform.position.z);
		Gizmos.color = Color.blue;
		Gizmos.DrawLine(transform.position,targetPoint);
	}
	
} 
