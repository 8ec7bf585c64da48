/*
 * Moves the player's fighter forward by speed units per second and holds it at or below maximumY;
 * Start sets engine pitch to 0.6.
 */
using UnityEngine;
[System.Serializable]
public class FighterController : MonoBehaviour { 
	public float speed;
	public float maximumY;
	public   void Start (){
		audio.pitch =.6f;
	}
	public   void Update (){
		transform.position = transform.position + transform.forward* speed* Time.deltaTime;
		if(transform.position.y>maximumY)
		{
			Vector3 position = transform.position;
			position.y = maximumY;
			transform.position = position;
		}
	}
}
