/*
 * Trigger volume that shows an enemy's minimap icon while the enemy is inside it and hides the
 * icon when it leaves. Colliders without EnemyPlaneAI are ignored.
 */
using System;
using UnityEngine;

[Serializable]
public class RadarLimitController : MonoBehaviour
{
    public virtual void OnTriggerEnter(Collider other)
    {
        // Only objects carrying EnemyPlaneAI pass the null check below.
        EnemyPlaneAI enemyPlane = (EnemyPlaneAI)(other.gameObject.GetComponent(typeof(EnemyPlaneAI)));
        if (enemyPlane != null)
        {
            enemyPlane.minimapIcon.gameObject.SetActiveRecursively(true);
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        EnemyPlaneAI enemyPlane = (EnemyPlaneAI)(other.gameObject.GetComponent(typeof(EnemyPlaneAI)));
        if (enemyPlane != null)
        {
            enemyPlane.minimapIcon.gameObject.SetActiveRecursively(false);
        }
    }
}
