/*
 * Runs enemy waves through a singleton set in Awake. Starting immediately, spawnEnemy fires every
 * timeBetweenSpawn seconds and asks a random SpawnPoint to spawn. totalEnemyNumber rises through
 * addEnemy and falls through removeEnemy. canCreateEnemy compares it with maximumEnemyNumber.
 */
using System;
using UnityEngine;

[Serializable]
public class SpawnPointController : MonoBehaviour
{
    public SpawnPoint[] listOfSpawnPoints;
    public float timeBetweenSpawn;
    public int maximumEnemyNumber;
    public int totalEnemyNumber;

    [NonSerialized]
    private static SpawnPointController instance;
    private int waveCount;

    public virtual void Awake()
    {
        SpawnPointController.instance = this;
    }

    public static SpawnPointController sharedInstance()
    {
        return SpawnPointController.instance;
    }

    public virtual void Start()
    {
        InvokeRepeating("spawnEnemy", 0, this.timeBetweenSpawn);
    }

    public virtual void spawnEnemy()
    {
        int index = UnityEngine.Random.Range(0, this.listOfSpawnPoints.Length);
        this.waveCount++;
        // waveCount is incremented first, so during waves 1 to 3 a pick of point 3 is redirected
        // to point 0.
        if (((this.waveCount < 4) && (index == 3)))
        {
            index = 0;
        }
        // The integer Random.Range excludes the array length, so the index stays in range.
        this.listOfSpawnPoints[index].spawn();
    }

    public virtual bool canCreateEnemy()
    {
        return (this.totalEnemyNumber < this.maximumEnemyNumber);
    }

    public virtual void addEnemy()
    {
        this.totalEnemyNumber++;
    }

    public virtual void removeEnemy()
    {
        this.totalEnemyNumber--;
    }
}
