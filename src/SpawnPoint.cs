/*
 * Holds a group of points that spawn together. Start hides their markers, and spawn places one
 * random enemy prefab at every point while registering each with SpawnPointController.
 */
using System;
using UnityEngine;

[Serializable]
public class SpawnPoint : MonoBehaviour
{
    public GameObject[] listOfEnemyPrefab;
    public Transform[] listOfPoints;
    
    public virtual void Start()
    {
        foreach (Transform point in this.listOfPoints)
        {
            point.gameObject.renderer.enabled = false;
        }
    }

    public virtual void spawn()
    {
        // The cap is checked once before the loop, so a group can push the total past
        // maximumEnemyNumber.
        if (SpawnPointController.sharedInstance().canCreateEnemy())
        {
            foreach (Transform t in this.listOfPoints)
            {
                SpawnPointController.sharedInstance().addEnemy();
                int index = UnityEngine.Random.Range(0, this.listOfEnemyPrefab.Length);
                GameObject clone = (GameObject)UnityEngine.Object.Instantiate(this.listOfEnemyPrefab[index], t.position, t.rotation);

                Vector3 position = clone.transform.position;
                position.x += UnityEngine.Random.Range(-0.10f, 0.10f);
                // The integer overload of Random.Range excludes its upper bound, so this adds -2,
                // -1, 0 or 1 on top of the ±0.1 jitter.
                position.x += UnityEngine.Random.Range(-2, 2);
                clone.transform.position = position;
            }
        }
    }
}
