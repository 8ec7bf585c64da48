/*
 * Displays the speed as the selected fighter's maximum speed times the controller's speed, divided
 * by 10 and truncated. For example, 900 × 0.5 / 10 gives 45 km/h.
 */
using System;
using UnityEngine;

[Serializable]
public class Speedometer : MonoBehaviour
{
    public FighterController fighterController;
    public TextMesh textMesh;
    public float[] listOfMaxSpeed;
    
    private int fighterIndex;

    public virtual void Start()
    {
        this.fighterIndex = PlayerPrefs.GetInt("currentFighter");
    }

    public virtual void Update()
    {
        int speed = (int)((this.listOfMaxSpeed[this.fighterIndex] * this.fighterController.speed) / 10);
        this.textMesh.text = ("Speed: " + speed + " km/h");
    }
}
