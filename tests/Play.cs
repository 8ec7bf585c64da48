using System;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Runs the example's scenes as a fresh start of the game would.
static class Play
{
    public static PlayerPlaneControl Player => PlayerPlaneControl.sharedInstance();

    // Loads the level, runs setup on the built scene, then plays its first frame.
    public static void Level(int level, Action setup = null)
    {
        Host.Reset();
        Scenes.Register();
        PlayerPlaneControl.seekerLaunchTime = -1;
        Host.Load(level);
        setup?.Invoke();
        Host.Step(Scenes.Frame);
    }

    public static void For(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Scenes.Frame); i++) Host.Step(Scenes.Frame);
    }

    public static void Holding(KeyCode key, float seconds)
    {
        Host.SetKey(key, true);
        For(seconds);
        Host.SetKey(key, false);
    }

    // A new enemy from the scene's prefab at this offset from the player, held in place unless
    // it is given a speed.
    public static EnemyPlaneAI Enemy(float x, float y, float z, float speed = 0)
    {
        var prefab = SpawnPointController.sharedInstance().listOfSpawnPoints[0].listOfEnemyPrefab[0];
        var enemy = (GameObject)UnityEngine.Object.Instantiate(prefab, Player.transform.position + new Vector3(x, y, z), Quaternion.Euler(0, 180, 0));
        enemy.GetComponent<EnemyPlaneAI>().speed = speed;
        return enemy.GetComponent<EnemyPlaneAI>();
    }

    public static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;
}
