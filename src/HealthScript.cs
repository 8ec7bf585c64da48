/*
 * Holds hit points for both the player and enemies and reacts to hits according to the two
 * objects' tags. gotHit only changes health, or destroys an enemy on contact with the player.
 * Update notices health at zero or below; for enemies it records kill statistics in PlayerPrefs,
 * removes them from the spawner and destroys them, while other objects, such as the player, are
 * deactivated instead. It spawns an explosion in both cases.
 */
using UnityEngine;
[System.Serializable]
public class HealthScript : MonoBehaviour {

	public int health;
	public GameObject smoke ; // Assign a smoke prefab here in the inspector
	public GameObject explosionFXPrefab;
	public HealthScript (){
		health = 100;
	}

	public virtual void killedWithMachineGun (){
		int killCount =  PlayerPrefs.GetInt("killedWithMachineGun");
		PlayerPrefs.SetInt("killedWithMachineGun", killCount+1);
	}

	public virtual void gotHit (GameObject other){ // Decrement this object's health when hit
		if(gameObject.tag == "enemy"){
			if(other.tag == "seeker")
				{
					health = -1; //Nothing can move him from his dead position, its over!			
				}
			else if(other.tag == "PlayerBullet")
				{
					health-=5;
				// Only the kill count depends on this check; smoke is created on every bullet hit.
				if(health<=0)
					killedWithMachineGun();
					Createsmoke();
				}
			else if(other.tag == "Player")
				{
					// Ramming the player destroys the enemy at once, bypassing Update, so no kill
					// counters or explosion are recorded for it.
					SpawnPointController.sharedInstance().removeEnemy();
					GameObject.Destroy(gameObject);
				}
		}
				
		if(gameObject.tag == "Player"){
		  if(other.tag == "enemy"){
				health = -1;
		  }
		  else if(other.tag == "EnemyBullet")
		  {
				health-=5; // We just got hit, subtract 5 from our health
				Createsmoke();
		  }
		  else if(other.tag == "seekForPlayer")
		  {
				health-=10; // We just got hit, subtract 10 from our health
				Createsmoke(true);
		  }
		}
	}
	
	public virtual void Createsmoke (){
		Createsmoke(false);
	}
	
	/// <summary>
	/// Seeker hits spawn the explosion prefab with no rotation; other hits spawn smoke only when a
	/// smoke prefab is assigned.
	/// </summary>
	public virtual void Createsmoke (bool isSeeker){
		if(isSeeker){
		Instantiate(explosionFXPrefab, transform.position, Quaternion.identity);
		}else{
		if(smoke!=null)
		Instantiate(smoke,transform.position,transform.rotation);
		}
	}
	
	public   void Update (){ // Check if we should die each frame
		if(health<=0){
			
			// An EnemyPlaneAI component marks an enemy; types without their own counter, such as
			// communication towers, still add to destroy20Enemies.
			EnemyPlaneAI enemyPlane = (EnemyPlaneAI)gameObject.GetComponent(typeof(EnemyPlaneAI));
			if(enemyPlane!=null)
			{				
				int totalDestroyed;
				if(enemyPlane.enemyType == EnemyType.helicopter)
				{
				  totalDestroyed =  PlayerPrefs.GetInt("helicopterCount");
				  PlayerPrefs.SetInt("helicopterCount", totalDestroyed+1);
				}
				else if(enemyPlane.enemyType == EnemyType.F117)
				{
				  totalDestroyed =  PlayerPrefs.GetInt("f117Count");
				  PlayerPrefs.SetInt("f117Count", totalDestroyed+1);
				}
				else if(enemyPlane.enemyType == EnemyType.F17)
				{
				  totalDestroyed =  PlayerPrefs.GetInt("f17Count");
				  PlayerPrefs.SetInt("f17Count", totalDestroyed+1);
				}
				else if(enemyPlane.enemyType == EnemyType.S37)
				{
				  totalDestroyed =  PlayerPrefs.GetInt("s37Count");
				  PlayerPrefs.SetInt("s37Count", totalDestroyed+1);
				}
				totalDestroyed =  PlayerPrefs.GetInt("destroy20Enemies");
				PlayerPrefs.SetInt("destroy20Enemies", totalDestroyed+1);
				SpawnPointController.sharedInstance().removeEnemy();
				// Destroy takes effect after this frame, and a deactivated object stops receiving
				// Update, so the explosion below is created only once.
				GameObject.DestroyObject(gameObject); // Kill ourselves
			}
			else				
			gameObject.SetActiveRecursively(false);
			Instantiate(explosionFXPrefab, transform.position, transform.rotation);
		}
	}
}
