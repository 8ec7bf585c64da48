using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class TerrianMovement : MonoBehaviour
{
    public GameObject playerPlaneObject;
    public HealthScript health;

    public TerrianMovement()
    {
    }

    public virtual void Start()
    {
        if ((this.playerPlaneObject == null))
        {
            this.playerPlaneObject = GameObject.FindGameObjectWithTag("Player");
        }
        // Needs a HealthScript on the player. The terrain stops scrolling once its health reaches
        // 0.
        this.health = this.playerPlaneObject.GetComponent("HealthScript") as HealthScript;
    }

    public virtual void Update()
    {
        if ((this.health.health > 0))
        {
            float z = (this.transform.position.z - 0.10f);
            Vector3 temp_0 = this.transform.position;
            temp_0.z = z;
            this.transform.position = temp_0;
            // A tile that passes z -45 is recycled to z 35. A random 180–200° yaw varies how the
            // repeated tiles look.
            if ((this.transform.position.z < -45))
            {
                float z2 = 35;
                Vector3 temp_1 = this.transform.position;
                temp_1.z = z2;
                this.transform.position = temp_1;
                this.transform.Rotate(0, UnityEngine.Random.Range(180, 200), 0);
            }
        }
    }

    public virtual void Main()
    {
    }
}
