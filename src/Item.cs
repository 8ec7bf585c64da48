/*
 * Handles a pickup touched by the player. A medicine item adds 50 armor and a missile item adds 5
 * missiles. Each one unregisters from ItemSpawnController and leaves a sound object that is
 * destroyed after 5 seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class Item : MonoBehaviour
{
    public GameObject getItemSoundPrefab;
    
    public virtual void OnTriggerEnter(Collider other)
    {
        if ((other.gameObject.tag == "Player"))
        {
            if ((this.tag == "ItemMedicine"))
            {
                // Removing the item from the spawner's list frees its spawn point and its slot
                // under maximumItemNumber.
                ItemSpawnController.sharedInstance().removeItem(this.gameObject);
                PlayerPlaneControl.sharedInstance().setArmorCount(50);
                GameObject clone = (GameObject)UnityEngine.Object.Instantiate(this.getItemSoundPrefab, this.transform.position, Quaternion.identity);
                UnityEngine.Object.Destroy(clone, 5);
            }
            else
            {
                if ((this.tag == "ItemMissile"))
                {
                    ItemSpawnController.sharedInstance().removeItem(this.gameObject);
                    PlayerPlaneControl.sharedInstance().setMissileCount(5);
                    GameObject clone = (GameObject)UnityEngine.Object.Instantiate(this.getItemSoundPrefab, this.transform.position, Quaternion.identity);
                    UnityEngine.Object.Destroy(clone, 5);
                }
            }
            // This runs for any contact by the player, so an object with some other tag is also
            // destroyed, with no reward or sound.
            Destroy(this.gameObject);
        }
    }
}
