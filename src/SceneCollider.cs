/*
 * Sets the player's health to -1 when the player enters, below the zero threshold that
 * TerrianMovement treats as alive.
 */
using System;
using UnityEngine;

[Serializable]
public class SceneCollider : MonoBehaviour
{
    public virtual void OnTriggerEnter(Collider other)
    {
        if ((other.gameObject.tag == "Player"))
        {
            PlayerPlaneControl.sharedInstance().healthScript.health = -1;
        }
    }
}
