using System;
using UnityEngine;

[Serializable]
public class ReticuleController : MonoBehaviour
{
    [NonSerialized]
    private static ReticuleController instance;
    private EnemyPlaneAI target;

    public virtual void Awake()
    {
        ReticuleController.instance = this;
    }

    public static ReticuleController sharedInstance()
    {
        return ReticuleController.instance;
    }

    /// <summary>
    /// An enemy inside this trigger volume shows its reticle; the last one to enter is the target
    /// that missiles home on.
    /// </summary>
    public virtual void OnTriggerEnter(Collider other)
    {
        EnemyPlaneAI enemyPlane = (EnemyPlaneAI)(other.gameObject.GetComponent(typeof(EnemyPlaneAI)));
        if (enemyPlane != null)
        {
            enemyPlane.isInRange();
            this.target = enemyPlane;
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        EnemyPlaneAI enemyPlane = (EnemyPlaneAI)(other.gameObject.GetComponent(typeof(EnemyPlaneAI)));
        if (enemyPlane != null)
        {
            enemyPlane.isOutOfRange();
            if (enemyPlane == this.target)
            {
                this.target = null;
            }
        }
    }

    public virtual GameObject getTarget()
    {
        if (this.target != null)
        {
            return this.target.gameObject;
        }
        return null;
    }

    /// <summary>
    /// Drops the target and switches the volume off, so that no target is taken any more.
    /// </summary>
    public virtual void deactivate()
    {
        if (this.target != null)
        {
            this.target.isOutOfRange();
            this.target = null;
        }
        this.gameObject.SetActiveRecursively(false);
    }
}
