/*
 * Runs the game's rules as xUnit facts, and every test follows the same pattern: load a level with
 * Play.Level, then drive input or state through the Host and Play helpers, advance simulated time,
 * and assert on component fields, PlayerPrefs counters, GUI state or which objects still exist.
 * The tests share global Unity state such as PlayerPrefs, Time.timeScale, GUI and the
 * sharedInstance singletons. A single Host.Step(Frame) after a change lets the game's update logic
 * react before the assertions run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests
{
    /// <summary>
    /// Taken from Scenes so that single-step calls here advance by the same timestep the scene
    /// helpers use.
    /// </summary>
    const float Frame = Scenes.Frame;

    /// <summary>
    /// Builds a bare object whose name and tag are both the given string, and passes it as the
    /// other party to gotHit, so each call differs only by tag.
    /// </summary>
    static GameObject Hit(string tag) => new GameObject(tag) { tag = tag };

    [Fact]
    public void MainMenuScalesWithTheScreenPicksItsSkinAndMissionsLoadsLevelTwo()
    {
        // The setup callback sets a 480x320 screen, which gives 60-high buttons and the small
        // skin; loading again without it gives 120-high buttons and the default skin.
        Play.Level(0, () => Host.SetScreen(480, 320));
        Assert.Equal(60, GUI.buttons[0].rect.height);
        Assert.Same(GameObject.Find("MainMenu").GetComponent<MainMenu>().guiSkin_480x320, GUI.skin);
        Play.Level(0);
        Assert.Equal(120, GUI.buttons[0].rect.height);
        Assert.Same(GameObject.Find("MainMenu").GetComponent<MainMenu>().guiSkin, GUI.skin);
        Scenes.Click("Missions");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void SteeringRampsAtMovementSpeedToItsClampsAndMouseModeFollowsTheCursor()
    {
        Play.Level(1);
        Host.SetKey(KeyCode.A, true);
        Host.SetKey(KeyCode.UpArrow, true);
        // The ramp is 0.2 in 0.1 s, i.e. 2 per second, so movementLeftRight reaches its 0.5 clamp
        // within 0.25 s, well inside the next second; up-down clamps at 1.5 and the nose ends up
        // pitched down.
        Play.For(0.1f);
        Assert.Equal(0.2f, Play.Player.movementLeftRight, 3);
        Play.For(1);
        Assert.Equal(0.5f, Play.Player.movementLeftRight);
        Assert.Equal(1.5f, Play.Player.movementUpDown);
        Assert.True(Play.Player.transform.forward.y < -0.3f);
        Host.SetKey(KeyCode.A, false);
        Host.SetKey(KeyCode.UpArrow, false);
        Play.Player.isMouse = true;
        // With both keys released and mouse mode on, this cursor position gives -0.25 after one
        // frame, so the steering value follows the mouse rather than the ramp.
        Host.SetMouse(720, 320);
        Host.Step(Frame);
        Assert.Equal(-0.25f, Play.Player.movementLeftRight);
    }

    [Fact]
    public void WithoutInputTheRollLevelsAndFarFromOrigemThePlaneTurnsBack()
    {
        Play.Level(1);
        // A 30 degree roll with no input must level within a second; eulerAngles.z lies in [0,
        // 360), so the check accepts values just either side of the wrap.
        Play.Player.transform.rotation = Quaternion.Euler(0, 0, 30);
        Play.For(1);
        float roll = Play.Player.transform.rotation.eulerAngles.z;
        Assert.True(roll < 0.5f || roll > 359.5f);
        // From 200 units behind the origin, one frame must turn forward to a dot product above
        // 0.99 with the direction to Origem, i.e. within about 8.1 degrees.
        Play.Player.transform.position = new Vector3(0, 10, -200);
        Host.Step(Frame);
        var toOrigem = GameObject.Find("Origem").transform.position - Play.Player.transform.position;
        Assert.True(Vector3.Dot(Play.Player.transform.forward, toOrigem.normalized) > 0.99f);
    }

    [Fact]
    public void MissilesWaitForTheCooldownAndNeedAFullMagazine()
    {
        Play.Level(1);
        // Half a second of fire takes the count from its start to 9, but a further full second
        // only reaches 8, so repeated shots wait for a cooldown.
        Play.Holding(KeyCode.W, 0.5f);
        Assert.Equal(9, Play.Player.missileCount);
        Play.Holding(KeyCode.W, 1);
        Assert.Equal(8, Play.Player.missileCount);
        // After emptying the count and waiting past the cooldown, holding fire changes neither the
        // count nor the number of seeker objects.
        Play.Player.missileCount = 0;
        Play.For(1.1f);
        int missiles = Play.Count("seeker");
        Play.Holding(KeyCode.W, 0.5f);
        Assert.Equal(0, Play.Player.missileCount);
        Assert.Equal(missiles, Play.Count("seeker"));
    }

    [Fact]
    public void EnemyLeavingTheReticleHidesItAndIsNoLongerTheTarget()
    {
        Play.Level(1);
        var enemy = Play.Enemy(0, 0, 30);
        Host.Step(Frame);
        // Pushing the enemy 100 units farther takes it out of the reticle; one frame later the
        // reticle is inactive and the shared target is cleared.
        enemy.transform.position += new Vector3(0, 0, 100);
        Host.Step(Frame);
        Assert.False(enemy.playerFighterReticle.active);
        Assert.Null(ReticuleController.sharedInstance().getTarget());
    }

    [Fact]
    public void LowPowerButtonDimsTheUpperBarsAndRampsTheSpeedDown()
    {
        Play.Level(1);
        // After 3.5 s only the 10 and 25 bars render, the pitch is 0.4 and the speed has settled
        // into the 4.85 to 5.05 range.
        Host.Click(880, 160);
        Play.For(3.5f);
        var power = GameObject.Find("HUD Camera").GetComponent<EnginePowerController>();
        var bars = new[] { power.buttonPower10, power.buttonPower25, power.buttonPower50, power.buttonPower75, power.buttonPower100 };
        Assert.Equal(new[] { true, true, false, false, false }, bars.Select(b => b.renderer.enabled));
        Assert.Equal(0.4f, power.engineSound.pitch);
        Assert.InRange(power.fighterController.speed, 4.85f, 5.05f);
    }

    [Fact]
    public void EnemiesTurnTowardTheFarPlayerStayUnderTheirCeilingClimbFromTheirFloorAndTowersStayPut()
    {
        Play.Level(1);
        var enemy = Play.Enemy(30, 0, 30, 5);
        float Facing() => Vector3.Dot(enemy.transform.forward, (Play.Player.transform.position - enemy.transform.position).normalized);
        float facing = Facing();
        var start = enemy.transform.position;
        Play.For(1);
        Assert.True(Facing() > facing + 0.1f);
        Assert.InRange(Vector3.Distance(start, enemy.transform.position), 4, 5.1f);
        // One frame at y=50 clamps the enemy to 30; from y=1 it climbs above 5 within a second.
        enemy.transform.position = new Vector3(0, 50, 100);
        Host.Step(Frame);
        Assert.Equal(30, enemy.transform.position.y);
        enemy.transform.position = new Vector3(0, 1, 100);
        Play.For(1);
        Assert.True(enemy.transform.position.y > 5);
        // Vector3 == compares approximately, so the tower must stay put within Unity's tolerance.
        enemy.enemyType = EnemyType.communicationTower;
        start = enemy.transform.position;
        Play.For(1);
        Assert.True(start == enemy.transform.position);
    }

    [Fact]
    public void EnemySeekerHomesOnThePlayerAndExplodes()
    {
        Play.Level(1);
        var enemy = Play.Enemy(20, 0, 30);
        Host.Step(Frame);
        // Stepping a frame first lets the enemy settle before firing; within 2 s the player drops
        // to at most 90 health and an explosion exists.
        enemy.shootMissile();
        Play.For(2);
        Assert.InRange(Play.Player.healthScript.health, 0, 90);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
    }

    [Fact]
    public void HitsCountOnlyAgainstTheOtherSide()
    {
        Play.Level(1);
        var enemy = Play.Enemy(0, 0, 200).gameObject.GetComponent<HealthScript>();
        var player = Play.Player.healthScript;
        // Each side gets four tags; the expected tuple means the enemy lost 5 in total, the player
        // lost 15 in total, and no machine-gun kill was counted.
        foreach (var tag in new[] { "PlayerBullet", "EnemyBullet", "seekForPlayer", "enemy" }) enemy.gotHit(Hit(tag));
        foreach (var tag in new[] { "EnemyBullet", "seekForPlayer", "PlayerBullet", "seeker" }) player.gotHit(Hit(tag));
        Assert.Equal((95, 85, 0), (enemy.health, player.health, PlayerPrefs.GetInt("killedWithMachineGun")));
        // At 5 health a single PlayerBullet is fatal, and that kill increments
        // killedWithMachineGun.
        enemy.health = 5;
        enemy.gotHit(Hit("PlayerBullet"));
        Assert.Equal(1, PlayerPrefs.GetInt("killedWithMachineGun"));
        player.gotHit(Hit("enemy"));
        Assert.Equal(-1, player.health);
        // The rammed enemy is gone one frame later (Unity's == reports destroyed objects as null),
        // and the kill counts toward destroy20Enemies.
        var rammed = Play.Enemy(0, 0, 250).gameObject;
        rammed.GetComponent<HealthScript>().gotHit(Hit("Player"));
        Host.Step(Frame);
        Assert.True(rammed == null);
        Assert.Equal(1, PlayerPrefs.GetInt("destroy20Enemies"));
    }

    [Fact]
    public void EachEnemyTypeCountsItsOwnKills()
    {
        Play.Level(1);
        foreach (var type in new[] { EnemyType.helicopter, EnemyType.F17, EnemyType.S37, EnemyType.communicationTower })
        {
            // Zero health is processed on the next frame; the expected counts show the tower adds
            // nothing to f117Count, while all four kills add to destroy20Enemies.
            var enemy = Play.Enemy(0, 0, 200);
            enemy.enemyType = type;
            enemy.gameObject.GetComponent<HealthScript>().health = 0;
            Host.Step(Frame);
        }
        var counts = new[] { "helicopterCount", "f17Count", "s37Count", "f117Count", "destroy20Enemies" }.Select(PlayerPrefs.GetInt);
        Assert.Equal(new[] { 1, 1, 1, 0, 4 }, counts);
    }

    [Fact]
    public void ItemsNeverComeThreeTimesRunningAndTakeOnlyFreePointsUpToTheCap()
    {
        Play.Level(1);
        var spawner = ItemSpawnController.sharedInstance();
        int Items() => Play.Count("ItemMissile") + Play.Count("ItemMedicine");
        var types = new List<string>();
        // Each round infers the spawned type from the ItemMissile count and removes one object of
        // that type, freeing its point for the next spawn.
        for (int i = 0; i < 40; i++)
        {
            int missiles = Play.Count("ItemMissile");
            spawner.spawnItem();
            types.Add(Play.Count("ItemMissile") > missiles ? "ItemMissile" : "ItemMedicine");
            spawner.removeItem(GameObject.FindGameObjectsWithTag(types[i]).Last());
        }
        // Indices 2 to 39 cover every run of three consecutive spawns.
        Assert.DoesNotContain(Enumerable.Range(2, 38), i => types[i] == types[i - 1] && types[i] == types[i - 2]);
        int before = Items();
        // Four spawns add only three items, and afterwards exactly one spawn point is still free.
        for (int i = 0; i < 4; i++) spawner.spawnItem();
        Assert.Equal(before + 3, Items());
        Assert.Single(spawner.listOfSpawnPoint, p => spawner.checkAvailableSpawnPoint(p.position));
    }

    [Fact]
    public void BulletsHitOnlyTheOtherSideAndStopAtScenery()
    {
        Play.Level(1);
        var player = Play.Player.transform;
        // The enemy bullet starts 4 units ahead of the player, facing back at it; after 0.2 s the
        // player has lost 5, the enemy and Rock bullets are destroyed, and the player's own bullet
        // survives.
        var enemyBullet = Object.Instantiate(Play.Enemy(0, 0, 200).bullet, player.position + new Vector3(0, 0, 4), Quaternion.Euler(0, 180, 0));
        var playerBullet = Object.Instantiate(Play.Player.bullet, player.position, player.rotation);
        var sceneryBullet = Object.Instantiate(Play.Player.bullet, GameObject.Find("Rock").transform.position, Quaternion.identity);
        Play.For(0.2f);
        Assert.Equal(95, Play.Player.healthScript.health);
        Assert.True(enemyBullet == null && sceneryBullet == null && playerBullet != null);
    }

    [Fact]
    public void PauseMenuMainMenuButtonGoesToLevelZeroWithTimeRunning()
    {
        Play.Level(1);
        // Showing the pause menu stops time; the Main Menu button must both load level 0 and
        // restore a timeScale of 1.
        GameObject.Find("PauseMenu").GetComponent<MenuPauseController>().show(true);
        Assert.Equal(0, Time.timeScale);
        Host.Step(Frame);
        Scenes.Click("Main Menu");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(1, Time.timeScale);
    }
}
