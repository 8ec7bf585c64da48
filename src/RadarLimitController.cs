using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class RadarLimitController : MonoBehaviour
{
    public RadarLimitController()
    {
    }

    /// <summary>
    /// Enemies show a minimap icon only while they are inside this trigger volume.
    /// </summary>
    public virtual void OnTriggerEnter(Collider other)
    {
        EnemyPlaneAI eAI = (EnemyPlaneAI)(other.gameObject.GetComponent(typeof(EnemyPlaneAI)));
        if (eAI != null)
        {
            eAI.minimapIcon.gameObject.SetActiveRecursively(true);
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        EnemyPlaneAI eAI = (EnemyPlaneAI)(other.gameObject.GetComponent(typeof(EnemyPlaneAI)));
        if (eAI != null)
        {
            eAI.minimapIcon.gameObject.SetActiveRecursively(false);
        }
    }

    public virtual void Main()
    {
    }
}
