/*
 * Moves a bullet along its own forward at speed units a second and schedules its destruction
 * lifetime seconds after Start. On entering a trigger it dies on scenery; for a matching tag pair
 * it hits the other object's HealthScript and then dies.
 */
using System;
using UnityEngine;

[Serializable]
public class Bullet : MonoBehaviour
{
    public float speed;
    public float lifetime;

    public virtual void Start()
    {
        Destroy(this.gameObject, this.lifetime);
    }

    public virtual void Update()
    {
        // With 1/30-second steps, a speed of 80 moves the bullet about 2.7 units a frame.
        this.transform.position = (this.transform.position + ((this.transform.forward * (this.speed * Time.deltaTime))));
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if ((other.gameObject.tag == "scenery"))
        {
            Destroy(this.gameObject);
        }
        else
        {
            // Player bullets hit enemies and enemy bullets hit the player; all else is passed.
            if (((((this.tag == "PlayerBullet") && (other.gameObject.tag == "enemy")) || ((this.tag == "EnemyBullet") && (other.gameObject.tag == "Player")))))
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
