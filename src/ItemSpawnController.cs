/*
 * Spawns pickups at fixed points on a timer. Awake publishes the instance, and Item uses it to
 * unregister collected pickups. Start hides the point markers and places item 0 at point 0. It
 * then calls spawnItem every timeBetweenSpawn seconds after a 30 second delay. spawnItem respects
 * a cap and never lets one item type appear three times in a row. It picks a random point and
 * steps forward from it to the first point with no tracked item nearby.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemSpawnController : MonoBehaviour
{
    public GameObject[] listOfItems;
    public Transform[] listOfSpawnPoint;
    public float timeBetweenSpawn;
    public int maximumItemNumber;

    [NonSerialized]
    private static ItemSpawnController instance;
    /// <summary>
    /// These are the spawned instances that count toward the cap and block their spawn points, and
    /// removeItem drops them again.
    /// </summary>
    private UnityScript.Lang.Array arrayOfItems = new UnityScript.Lang.Array();
    private int repeatItemCount = 1;
    /// <summary>
    /// The value -1 means no item has been spawned yet, so the first pick always starts a new run.
    /// </summary>
    private int lastItem = -1;

    public virtual void Awake()
    {
        ItemSpawnController.instance = this;
    }

    public static ItemSpawnController sharedInstance()
    {
        return ItemSpawnController.instance;
    }

    public virtual void Start()
    {
        foreach (Transform point in this.listOfSpawnPoint)
        {
            point.gameObject.renderer.enabled = false;
        }
        // This first item is not pushed into arrayOfItems, so it does not count toward the cap and
        // does not block its point.
        UnityEngine.Object.Instantiate(this.listOfItems[0], this.listOfSpawnPoint[0].position, Quaternion.identity);
        InvokeRepeating("spawnItem", 30, this.timeBetweenSpawn);
    }

    public virtual void removeItem(GameObject item)
    {
        this.arrayOfItems.Remove(item);
    }

    public virtual bool checkAvailableSpawnPoint(Vector3 position)
    {
        foreach (GameObject item in this.arrayOfItems)
        {
            // Any tracked item closer than 1 unit marks the point as taken.
            if ((Vector3.Distance(position, item.transform.position) < 1))
            {
                return false;
            }
        }
        return true;
    }

    public virtual void spawnItem()
    {
        if ((this.arrayOfItems.length < this.maximumItemNumber))
        {
            int itemIndex = UnityEngine.Random.Range(0, this.listOfItems.Length);
            if ((this.lastItem == itemIndex))
            {
                this.repeatItemCount++;
            }
            else
            {
                this.lastItem = itemIndex;
                this.repeatItemCount = 1;
            }
            // With 2 item types, the picks 1, 1, 1 bring repeatCount to 3 on the third pick. The
            // index then moves to 2 and wraps to 0, and a new run starts at item 0.
            if ((this.repeatItemCount > 2))
            {
                itemIndex++;
                if ((itemIndex >= this.listOfItems.Length))
                {
                    itemIndex = 0;
                }
                this.lastItem = itemIndex;
                this.repeatItemCount = 1;
            }
            int spawnPointIndex = UnityEngine.Random.Range(0, this.listOfSpawnPoint.Length);
            // The search walks forward from the random start and wraps around to the first point.
            while ((!(this.checkAvailableSpawnPoint(this.listOfSpawnPoint[spawnPointIndex].position))))
            {
                spawnPointIndex++;
                if ((spawnPointIndex >= this.listOfSpawnPoint.Length))
                {
                    spawnPointIndex = 0;
                }
            }
            this.arrayOfItems.Push(UnityEngine.Object.Instantiate(this.listOfItems[itemIndex], this.listOfSpawnPoint[spawnPointIndex].position, Quaternion.identity));
        }
    }
}
