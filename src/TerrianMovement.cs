/*
 * Scrolls a ground piece toward -z by 0.1 units per frame while the player's health is above 0.
 * Past -45 it jumps to 35 and turns by a random 180 to 199 degrees, which varies the repeating
 * terrain.
 */
using System;
using UnityEngine;

[Serializable]
public class TerrianMovement : MonoBehaviour
{
    public GameObject playerPlaneObject;
    public HealthScript health;

    public virtual void Start()
    {
        if ((this.playerPlaneObject == null))
        {
            this.playerPlaneObject = GameObject.FindGameObjectWithTag("Player");
        }
        // HealthScript is looked up by type name on the player object.
        this.health = this.playerPlaneObject.GetComponent("HealthScript") as HealthScript;
    }

    public virtual void Update()
    {
        if ((this.health.health > 0))
        {
            Vector3 position = this.transform.position;
            position.z -= 0.10f;
            this.transform.position = position;
            if ((this.transform.position.z < -45))
            {
                position.z = 35;
                this.transform.position = position;
                // The integer Random.Range excludes 200, so the turn is between 180 and 199
                // degrees.
                this.transform.Rotate(0, UnityEngine.Random.Range(180, 200), 0);
            }
        }
    }
}
