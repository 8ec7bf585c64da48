/*
 * Steers an enemy aircraft each frame: it flies forward at speed, turns toward the player while
 * farther than maximumLookAtDistance, and clamps its altitude between minimumY and maximumY. Two
 * timers started in Start fire bullets and missiles from seekerPrefab, and both read
 * distanceFromPlayer, which only Update refreshes. While avoidingScenery is set from outside,
 * avoidObstacle replaces the steering. Communication towers skip all movement.
 */
using UnityEngine;
[System.Serializable]
public class EnemyPlaneAI : MonoBehaviour {
	public EnemyType enemyType;
	public GameObject bullet;
	public GameObject seekerPrefab;
	public Transform minimapIcon;
	public Transform playerTrans; // handle to player position
	public Transform leftGunPosition;
	public Transform rightGunPosition;
	public float minimumShotDistance;
	public float maximumLookAtDistance;
	public float maxDistanceFromOrigem;
	public float maximumY;
	public float minimumY;
	public float timeBeforeSeekPlayer;
	public GameObject model;
	public float speed;
	public bool inRange;
	public GameObject playerFighterReticle;
	public bool avoidingScenery;
	public float rotationAvoidSpeed = 5;
	float yVelocity;
	float distanceFromPlayer;
	bool missilePrepared;
	bool canSeekPlayer = true;
	GameObject origem;
	Ray ray;
	RaycastHit raycastHit; 
	public   void Start (){
		if(leftGunPosition!=null && rightGunPosition!=null)
		InvokeRepeating("shoot",0,2);
		if(seekerPrefab)
		InvokeRepeating("shootMissile",10,10*Random.Range(1,3));
		origem = GameObject.Find("Origem");
	}

	public   void isInRange (){
		inRange = true;
		playerFighterReticle.SetActiveRecursively(true);		
	}
	
	public   void isOutOfRange (){
		inRange = false;	
		playerFighterReticle.SetActiveRecursively(false);					
	}
	
	/// <summary>
	/// Moves at half speed and turns toward a rotation whose x Euler angle is rotationAvoidSpeed
	/// degrees less; because that target is rebuilt from the current rotation each frame, the turn
	/// continues for as long as this is called.
	/// </summary>
	public void avoidObstacle ()
	{
		transform.position = transform.position+ transform.forward * speed * Time.deltaTime*.5f;
		Quaternion rotation = transform.rotation;
		Vector3 euler = rotation.eulerAngles;
		euler.x=euler.x-rotationAvoidSpeed;
		rotation.eulerAngles = euler;
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime);
	}
	
	public   void Update (){
		if(enemyType!=EnemyType.communicationTower)
	   	if(avoidingScenery){
			avoidObstacle();
		}
		else{
			transform.position = transform.position+ transform.forward * speed * Time.deltaTime;
			if(PlayerPlaneControl.playerTransform!=null)
			{	
				playerTrans = PlayerPlaneControl.playerTransform;
				distanceFromPlayer = Mathf.Abs(Vector3.Distance(playerTrans.position, transform.position));
				if(distanceFromPlayer>maximumLookAtDistance&&canSeekPlayer)
				{
					// A missile held back by shootMissile is launched here on the first seeking
					// frame, because the prepared flag makes shootMissile fire regardless of
					// distance.
					if(missilePrepared)
					shootMissile();
					Quaternion rotation = Quaternion.LookRotation(playerTrans.position- transform.position);
					// Slerp by deltaTime closes a fraction of the gap each frame, for example one
					// sixtieth at 60 frames per second, giving a gradual turn.
					transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime);
				}
				else
				{
					// Once close enough, seeking stops and enableSeekPlayer is scheduled
					// timeBeforeSeekPlayer seconds later, so the plane keeps its heading until
					// then.
					canSeekPlayer = false;
					InvokeRepeating("enableSeekPlayer",timeBeforeSeekPlayer,10);
				}
				
				if(transform.position.y>maximumY)
				{
					Vector3 position = transform.position;
					position.y=maximumY;
					transform.position = position;
					// Above the ceiling it faces the ground-level point beneath it, so it dives.
					transform.LookAt(new Vector3(transform.position.x,0,transform.position.z));
				}
				else if(transform.position.y< minimumY)
				{
					Vector3 position = transform.position;
					position.y=minimumY;
					transform.position = position;
					// Looks at the point straight above at maximumY, so the plane climbs again.
					transform.LookAt(new Vector3(transform.position.x,maximumY,transform.position.z));
				}
				// Measured from the player: drifting beyond maxDistanceFromOrigem re-enables
				// seeking and snaps the nose straight at the player.
				if(Vector3.Distance(transform.position,playerTrans.position)>maxDistanceFromOrigem){
					canSeekPlayer = true;
					transform.LookAt(playerTrans);
				}
			}
		}
	}
	public  void enableSeekPlayer (){
		canSeekPlayer = true;
	  	// Cancels every pending call of this method, so seeking is re-enabled once and the
	  	// 10-second repeat never fires.
	  	CancelInvoke("enableSeekPlayer");
	}
	
	public   bool isVisible (){
		return model.renderer.isVisible;	
	}
	
	/// <summary>
	/// Fires one bullet from each gun only inside the band between maximumLookAtDistance and
	/// minimumShotDistance; with 50 and 300, a plane 120 away fires and one 30 or 400 away does
	/// not.
	/// </summary>
	public   void shoot (){
		if(distanceFromPlayer>maximumLookAtDistance){
			if(distanceFromPlayer<minimumShotDistance){
				Instantiate(bullet,leftGunPosition.position,transform.rotation);
				Instantiate(bullet,rightGunPosition.position,transform.rotation);
			}	
		}	
	}
	
	public   void shootMissile (){
		// && binds tighter than ||, so it launches when inside the firing band or when a missile
		// was already prepared; otherwise it only sets the flag for Update to use.
		if(distanceFromPlayer>maximumLookAtDistance&&distanceFromPlayer<minimumShotDistance||missilePrepared){
			missilePrepared = false;
			Instantiate(seekerPrefab,transform.position,transform.rotation);
		}
		else
			missilePrepared =true;
	}
}
