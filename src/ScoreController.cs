/*
 * Tracks the session's XP through a singleton set in Awake. setXP adds to the total, updates the
 * label, and stores the total as bestXpCount in PlayerPrefs whenever it beats the saved best.
 * saveScore runs checkAchievements only once per instance, and checkAchievements compares four
 * stored counters with 40.
 */
using System;
using UnityEngine;

[Serializable]
public class ScoreController : MonoBehaviour
{
    public TextMesh labelXPCount;

    [NonSerialized]
    private static ScoreController instance;
    private int xpCount;
    private bool scoreSaved;

    public virtual void Awake()
    {
        ScoreController.instance = this;
    }

    public static ScoreController sharedInstance()
    {
        return ScoreController.instance;
    }

    public virtual void Start()
    {
    }

    public virtual void checkAchievements()
    {
        int temp = PlayerPrefs.GetInt("helicopterCount");
        if ((temp >= 40))
        {
        }
        temp = PlayerPrefs.GetInt("f117Count");
        if ((temp >= 40))
        {
        }
        temp = PlayerPrefs.GetInt("s37Count");
        if ((temp >= 40))
        {
        }
        temp = PlayerPrefs.GetInt("f17Count");
        if ((temp >= 40))
        {
        }
    }

    public virtual void saveScore()
    {
        if ((!(this.scoreSaved)))
        {
            // The flag is set first, so later calls do nothing.
            this.scoreSaved = true;
            this.checkAchievements();
        }
    }

    public virtual void setXP(int newXP)
    {
        this.xpCount += newXP;
        this.labelXPCount.text = ("XP: " + this.xpCount);
        // A missing key reads as 0, so the first positive total is always stored.
        int bestXPCount = PlayerPrefs.GetInt("bestXpCount");
        if ((this.xpCount > bestXPCount))
        {
            PlayerPrefs.SetInt("bestXpCount", this.xpCount);
        }
    }
}
