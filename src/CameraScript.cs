/*
 * Moves the camera forward along z by a fixed step every frame until it passes the z value set in
 * Start, and reloads scene 0 when Escape is held. Boundary is a plain serializable pair of 2D
 * vectors that start at zero.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraScript : MonoBehaviour
{
    private Vector3 originalPosition;
    private float speed = 0.01f;
    private GameObject guiContainer;

    public virtual void Start()
    {
        // Start overwrites any serialized value, and animateCamera reads only the z of -12.3.
        this.originalPosition = new Vector3(0, 1.668984f, -12.3f);
        if ((this.guiContainer == null))
        {
            this.guiContainer = GameObject.FindGameObjectWithTag("GUI");
        }
    }

    public virtual void animateCamera()
    {
        // The camera creeps forward by speed per frame until it goes past originalPosition.z.
        if ((this.transform.position.z <= this.originalPosition.z))
        {
            Vector3 position = this.transform.position;
            // The step is per frame, not per second, so the approach speed depends on frame rate.
            position.z += this.speed;
            this.transform.position = position;
        }
    }

    public virtual void Update()
    {
        this.animateCamera();
        if ((Input.GetKey(KeyCode.Escape)))
        {
            Application.LoadLevel(0);
            // Time.timeScale is global, so it is set back to 1 here rather than left for the
            // loaded scene to restore.
            Time.timeScale = 1;
        }
    }
}

[Serializable]
public class Boundary
{
    public Vector2 min;
    public Vector2 max;
    
    public Boundary()
    {
        this.min = Vector2.zero;
        this.max = Vector2.zero;
    }
}
