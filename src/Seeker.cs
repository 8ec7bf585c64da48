/*
 * Drives a missile that flies along its forward axis and steers toward a target. With seekForEnemy
 * set, it turns smoothly toward the reticule's target. Otherwise it points straight at the player.
 * Lock is taken 0.05 seconds after Start and dropped once the heading turns more than 90 degrees
 * from the launch yaw. Hitting scenery leaves smoke. Hitting an allowed target calls gotHit, and
 * both cases destroy the missile.
 */
using System;
using UnityEngine;

[Serializable]
public class Seeker : MonoBehaviour
{
    public float speed = 0.05f;
    public int lifetime = 2000;

    public float lookingSpeed = 10;
    public Transform smoke;
    public GameObject targetPlane;
    public bool seekForEnemy = true;

    private float startRotationY;
    private GameObject target;
	
	public virtual void Start()
    {
        // Destroy takes seconds, so the default lifetime is 2000 seconds.
        Destroy(this.gameObject, this.lifetime);
        this.startRotationY = this.transform.rotation.eulerAngles.y;
        if ((ReticuleController.sharedInstance() != null))
        {
            this.target = ReticuleController.sharedInstance().getTarget();
            // The target is captured now but assigned only after the delay, so the missile flies
            // straight for its first 0.05 seconds. Without a ReticuleController no lock is ever
            // taken.
            this.Invoke("enableLockOnTarget", 0.05f);
        }
    }

    public virtual void enableLockOnTarget()
    {
        if ((this.seekForEnemy))
        {
            this.targetPlane = this.target;
        }
        else
        {
            this.targetPlane = PlayerPlaneControl.playerTransform.gameObject;
        }
    }

    public virtual void Update()
    {
        if ((this.targetPlane != null))
        {
            if ((this.seekForEnemy))
            {
                Quaternion rotation = Quaternion.LookRotation((targetPlane.transform.position - this.transform.position));
                // Each frame covers dt × lookingSpeed of the remaining turn, for example 0.02 × 10
                // gives 0.2.
                this.transform.rotation = Quaternion.Slerp(this.transform.rotation, rotation, (Time.deltaTime * this.lookingSpeed));
            }
            else
            {
                if ((this.targetPlane.active))
                {
                    this.transform.LookAt(this.targetPlane.transform);
                }
            }
        }
        // Compares the yaw with the launch heading, the shorter way round. Once they differ by more
        // than 90 degrees the lock is dropped and the missile flies straight on.
        float angle = Mathf.DeltaAngle(this.startRotationY, this.transform.rotation.eulerAngles.y);
        if ((Mathf.Abs(angle) > 90))
        {
            this.targetPlane = null;
        }
        // speed is in units per second.
        this.transform.position = (this.transform.position + ((this.transform.forward * (this.speed * Time.deltaTime))));
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if ((other.gameObject.tag == "scenery"))
        {
            if ((this.smoke != null))
            {
                UnityEngine.Object.Instantiate(this.smoke, this.transform.position, this.transform.rotation);
            }
            Destroy(this.gameObject);
        }
        else
        {
            // Any other tag, such as an enemy hit by a missile aimed at the player, passes through
            // untouched.
            if (((((other.gameObject.tag == "enemy") && this.seekForEnemy) || ((other.gameObject.tag == "Player") && !(this.seekForEnemy)))))
            {
                HealthScript health = (HealthScript)(other.gameObject.GetComponent(typeof(HealthScript)));
                if ((health != null))
                {
                    health.gotHit(this.gameObject);
                }
                Destroy(this.gameObject);
            }
        }
    }
}
