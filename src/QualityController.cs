/*
 * Measures the frame rate and lowers or restores visual quality. Unity does not call Start1 and
 * Update1 by itself, so they run only if invoked. Every updateInterval seconds Update1 averages
 * the per-frame rate, shows it, and sets factorFrameRate. It counts how many readings in a row had
 * the same low or OK status. After enough low readings it turns off hard shadows and the dust
 * storm. After enough OK readings it turns them back on. getExplosionPrefab chooses its prefab
 * from the current quality.
 */
using System;
using UnityEngine;

[Serializable]
public class QualityController : MonoBehaviour
{
    public GameObject dustStorm;
    public GameObject fullQualityExposionPrefab;
    public GameObject lowQualityExposionPrefab;
    public float updateInterval = 0.50f;
    public Light directionalLight;
    public bool show = true;
    public int minimumFrameRate = 27;
    public int minimumStandTime = 5;
    public float baseFrameRate = 30f;
    public float factorFrameRate;
    private float accum;
    private int frames;
    private float timeleft;
    private int count;
    private bool frameRateIsOk;
    private bool lastFrameRateStatus;
    private float frameRate;
    private bool fullQuality = true;

    [NonSerialized]
    private static QualityController instance;

    public virtual void Awake()
    {
        QualityController.instance = this;
    }

    public static QualityController sharedInstance()
    {
        return QualityController.instance;
    }

    public virtual void Start1()
    {
        // Without a GUIText component the monitor disables itself, and timeleft keeps its default
        // of zero.
        if (!base.guiText)
        {
            print("FramesPerSecond needs a GUIText component!");
            this.enabled = false;
        }
        else
        {
            this.timeleft = updateInterval;
        }
    }

    public virtual GameObject getExplosionPrefab()
    {
        return fullQuality ? fullQualityExposionPrefab : lowQualityExposionPrefab;
    }

    public virtual void Update1()
    {
        this.timeleft -= Time.deltaTime;
        // Each frame adds its instantaneous rate, scaled by timeScale, so a paused game
        // contributes 0.
        this.accum += (Time.timeScale / Time.deltaTime);
        this.frames++;
        if (!(this.timeleft > 0))
        {
            this.frameRate = (this.accum / this.frames);
            // With baseFrameRate 30 and a measured rate of 20, the factor is 1.5.
            this.factorFrameRate = (this.baseFrameRate / this.frameRate);
            if ((this.show))
            {
                base.guiText.text = ("FrameRate = " + this.frameRate.ToString("f2"));
            }
            this.timeleft = updateInterval;
            this.accum = 0f;
            this.frames = 0;
            this.frameRateIsOk = !((this.frameRate < minimumFrameRate));
            // A status change resets count, so count measures consecutive readings. The defaults
            // of 5 divided by 0.5 need count to reach 10, which means 11 readings, about 5.5
            // seconds, after a change.
            if ((this.lastFrameRateStatus != this.frameRateIsOk))
            {
                this.count = 0;
                this.lastFrameRateStatus = this.frameRateIsOk;
            }
            else
            {
                this.count++;
            }
            if ((this.fullQuality))
            {
                // The drop also requires shadows to be Hard, so the drop cannot fire twice.
                if (((!(this.frameRateIsOk) && directionalLight.shadows == LightShadows.Hard) && !((count < (minimumStandTime / updateInterval)))))
                {
                    this.fullQuality = false;
                    // Resetting count makes a restore wait for a fresh run of readings.
                    this.count = 0;
                    this.directionalLight.shadows = LightShadows.None;
                    this.dustStorm.SetActiveRecursively(false);
                }
            }
            else
            {
                // Once quality has dropped, the same run of good readings restores it.
                if (((this.frameRateIsOk && directionalLight.shadows != LightShadows.Hard) && !((count < (minimumStandTime / updateInterval)))))
                {
                    this.fullQuality = true;
                    this.count = 0;
                    this.directionalLight.shadows = LightShadows.Hard;
                    this.dustStorm.SetActiveRecursively(true);
                }
            }
        }
    }
}
