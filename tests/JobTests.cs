/*
 * Plays the example's scenes through Play and Host, one test per job, and checks the game state
 * that each job should leave. Each test begins with Play.Level, which resets the host, builds the
 * level, runs the optional setup before any script has woken and plays one frame. After that, time
 * passes only through Host.Step and Play.For, so every timing check counts whole frames of
 * Scenes.Frame. Input set on the host is read by scripts during the following steps, and a click
 * lasts a single step. Destroys and level loads take effect at the end of the step that asks for
 * them, so tests step once more before they check.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of ../shared/JOBS.md, through the example's scenes.
public class JobTests
{
    const float Frame = Scenes.Frame;

    [Fact]
    public void MainMenuStartGameShowsLoadingThenLoadsTheBattle()
    {
        Play.Level(0);
        Scenes.Click("Start Game");
        // GUI.buttons is cleared before OnGUI and the pending load runs after it in the same step,
        // so the list still holds the menu's last drawing, "Loading Game...", while level 1 is
        // already loaded.
        Host.Step(Frame);
        Assert.Equal("Loading Game...", GUI.buttons.Single().text);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void CameraCreepsForwardUntilPastItsMarkAndEscapeLoadsTheMenu()
    {
        Play.Level(1);
        var camera = GameObject.Find("Main Camera");
        camera.GetComponent<SmoothFollow3D>().enabled = false;
        camera.transform.position = new Vector3(0, 1.668984f, -12.5f);
        Play.For(10 * Frame);
        // Ten frames move the camera 0.1 forward, and a whole further second adds only 0.1 to 0.12
        // more, so the creep must stop soon after it passes its mark.
        Assert.Equal(-12.4f, camera.transform.position.z, 3);
        Play.For(1);
        Assert.InRange(camera.transform.position.z, -12.3f, -12.28f);
        // At timeScale 0 a step still runs Update with a zero deltaTime, so Escape is read, and
        // Host.Load leaves timeScale alone, so getting 1 back proves the game restores it.
        Time.timeScale = 0;
        Play.Holding(KeyCode.Escape, Frame);
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SavedFighterIsActivatedAndFliesForwardBelowItsCeiling()
    {
        // The setup runs after the scene is built but before Awake and Start, so the saved index 1
        // is what the scripts read and the second of the three fighters is active.
        Play.Level(1, () => PlayerPrefs.SetInt("currentFighter", 1));
        Assert.Equal(new[] { false, true, false }, Play.Player.listOfFighters.Select(f => f.active));
        Assert.Equal(0.6f, Play.Player.audio.pitch);
        var start = Play.Player.transform.position;
        Play.For(1);
        Assert.Equal(start.z + 7, Play.Player.transform.position.z, 1);
        // Placed at height 50, one frame later the plane is at 30, so its height is clamped to
        // that ceiling rather than eased down.
        Play.Player.transform.position = new Vector3(0, 50, 0);
        Host.Step(Frame);
        Assert.Equal(30, Play.Player.transform.position.y);
    }

    [Fact]
    public void RightArrowTurnsAndBanksThePlaneRight()
    {
        Play.Level(1);
        Play.Holding(KeyCode.RightArrow, 1);
        Assert.Equal(-0.5f, Play.Player.movementLeftRight);
        Assert.InRange(Play.Player.transform.rotation.eulerAngles.y, 30, 50);
        // A local rotation z below -0.3 is a bank of more than about 35 degrees, since 2·asin(0.3)
        // is about 34.9.
        Assert.True(Play.Player.model.transform.localRotation.z < -0.3f);
    }

    [Fact]
    public void FingerHeldUpAndRightOfTheJoystickTurnsAndPitchesThePlaneUntilReleased()
    {
        // Android is set in the setup so that the scripts already read touches rather than keys
        // when they start.
        Play.Level(1, () => Host.SetPlatform(RuntimePlatform.Android));
        var finger = new Touch { fingerId = 3, position = new Vector2(160, 140), phase = TouchPhase.Began };
        Host.SetTouches(finger);
        Host.Step(Frame);
        finger.phase = TouchPhase.Stationary;
        Host.SetTouches(finger);
        Play.For(1);
        Assert.Equal((0.75f, 0.5f), (Joystick.position.x, Joystick.position.y));
        Assert.Equal((-0.5f, 1.5f), (Play.Player.movementLeftRight, Play.Player.movementUpDown));
        // A lifted finger is reported once as Ended and then disappears, as Unity reports touches,
        // and both the joystick and the movement must be back to zero after those two frames.
        finger.phase = TouchPhase.Ended;
        Host.SetTouches(finger);
        Host.Step(Frame);
        Host.SetTouches();
        Host.Step(Frame);
        Assert.Equal((0f, 0f), (Joystick.position.x, Joystick.position.y));
        Assert.Equal((0f, 0f), (Play.Player.movementLeftRight, Play.Player.movementUpDown));
    }

    [Fact]
    public void SpaceFiresBulletsThatWearAnEnemyDownToAMachineGunKill()
    {
        Play.Level(1);
        var enemy = Play.Enemy(0, 0, 15).gameObject.GetComponent<HealthScript>();
        Host.SetKey(KeyCode.Space, true);
        Host.Step(Frame);
        Assert.True(Play.Player.shootaudio.isPlaying);
        Play.For(0.3f);
        Assert.InRange(enemy.health, 1, 95);
        // Expects health to be left on a multiple of 5 after the first hits.
        Assert.Equal(0, enemy.health % 5);
        Play.For(1);
        Host.SetKey(KeyCode.Space, false);
        Host.Step(Frame);
        // A destroyed object compares equal to null, as in Unity, so this checks that the enemy
        // was removed.
        Assert.True(enemy == null);
        Assert.Equal(1, PlayerPrefs.GetInt("killedWithMachineGun"));
        Assert.Equal(1, PlayerPrefs.GetInt("destroy20Enemies"));
        Assert.False(Play.Player.shootaudio.isPlaying);
    }

    [Fact]
    public void EnemyInTheReticleIsTargetedAndAMissileDestroysIt()
    {
        Play.Level(1);
        var enemy = Play.Enemy(-6, 0, 30);
        Host.Step(Frame);
        Assert.True(enemy.playerFighterReticle.active);
        Assert.Same(enemy.gameObject, ReticuleController.sharedInstance().getTarget());
        // Holding W for one frame fires exactly one missile, leaving 9.
        Play.Holding(KeyCode.W, Frame);
        Assert.Equal("Missile: 9", Play.Player.missileCountLabel.text);
        Play.For(2);
        Assert.True(enemy == null);
        Assert.Equal(1, PlayerPrefs.GetInt("f117Count"));
    }

    [Fact]
    public void FullPowerButtonLightsAllBarsAndRampsTheSpeed()
    {
        Play.Level(1);
        // This point lies on the full-power button of the default 960 by 640 screen; mouseDown is
        // cleared after the step, so the click counts for one frame only.
        Host.Click(880, 400);
        Host.Step(Frame);
        var power = GameObject.Find("HUD Camera").GetComponent<EnginePowerController>();
        Assert.True(power.buttonPower100.renderer.enabled && power.buttonPower75.renderer.enabled);
        Assert.Equal(1, power.engineSound.pitch);
        Play.For(0.5f);
        Assert.InRange(power.fighterController.speed, 7.2f, 7.5f);
        Play.For(3);
        // After 3.5 seconds the speed must have settled at 9, which the label shows as 810 km/h.
        Assert.Equal(9, power.fighterController.speed, 2);
        Assert.Equal("Speed: 810 km/h", GameObject.Find("SpeedLabel").GetComponent<TextMesh>().text);
    }

    [Fact]
    public void ChaseCameraFollowsBehindAndAboveAndJumpsFarBack()
    {
        Play.Level(1);
        Play.For(3);
        var camera = GameObject.Find("Main Camera").transform;
        var target = Play.Player.transform;
        // TransformPoint puts the expected point 3 above and 3 behind the player in its own axes,
        // and within 2 allows for the smoothing lag.
        Assert.InRange(Vector3.Distance(camera.position, target.TransformPoint(0, 3, -3)), 0, 2);
        camera.gameObject.GetComponent<SmoothFollow3D>().smoothRotation = false;
        Host.Step(Frame);
        Assert.InRange(Vector3.Distance(camera.position, target.TransformPoint(0, 3, -225)), 0, 0.01f);
    }

    [Fact]
    public void WavesComeEveryIntervalUpToTheCap()
    {
        // The interval is set before the first frame, so the controller starts with 2 seconds
        // between waves.
        Play.Level(1, () => GameObject.Find("SpawnPointController").GetComponent<SpawnPointController>().timeBetweenSpawn = 2);
        var spawner = SpawnPointController.sharedInstance();
        Assert.Equal(2, spawner.totalEnemyNumber);
        Play.For(2.1f);
        Assert.Equal(4, spawner.totalEnemyNumber);
        // Two more intervals would give 8, but the count stays at 6, which is the cap, and the tag
        // count shows that 6 enemies are really in the scene.
        Play.For(4);
        Assert.Equal(6, spawner.totalEnemyNumber);
        Assert.Equal(6, Play.Count("enemy"));
    }

    [Fact]
    public void EnemyInTheFiringBandFiresBothGunsEveryTwoSeconds()
    {
        Play.Level(1);
        foreach (var wave in GameObject.FindGameObjectsWithTag("enemy")) UnityEngine.Object.Destroy(wave);
        // One step lets the destroys of the starting waves take effect, so no other enemy is
        // firing.
        Host.Step(Frame);
        Play.Enemy(8, 0, 38);
        var bullets = new System.Collections.Generic.HashSet<GameObject>(GameObject.FindGameObjectsWithTag("EnemyBullet"));
        int before = bullets.Count;
        // Collecting into a set counts each bullet once, even after it is destroyed; 6 new bullets
        // in 4.5 seconds are three volleys of two guns, for example at 0, 2 and 4 seconds.
        for (int i = 0; i < 4.5f / Frame; i++)
        {
            Host.Step(Frame);
            bullets.UnionWith(GameObject.FindGameObjectsWithTag("EnemyBullet"));
        }
        Assert.Equal(6, bullets.Count - before);
    }

    [Fact]
    public void EnemyDeathCountsItsKillAndLeavesTheSpawnCountAndPlayerDeathDeactivates()
    {
        Play.Level(1);
        var enemy = GameObject.FindGameObjectWithTag("enemy");
        // A hit from an object tagged seeker counts as a missile kill; the spawn count then drops
        // from the starting 2 to 1.
        enemy.GetComponent<HealthScript>().gotHit(new GameObject("Missile") { tag = "seeker" });
        Host.Step(Frame);
        Assert.True(enemy == null);
        Assert.Equal(1, PlayerPrefs.GetInt("f117Count"));
        Assert.Equal(1, PlayerPrefs.GetInt("destroy20Enemies"));
        Assert.Equal(1, SpawnPointController.sharedInstance().totalEnemyNumber);
        Play.Player.healthScript.health = 0;
        Host.Step(Frame);
        Assert.False(Play.Player.gameObject.active);
    }

    [Fact]
    public void ArmourFollowsHealthAndDeathBringsUpThePausedMenuWithAnAd()
    {
        Play.Level(1);
        var label = GameObject.Find("HealthLabel").GetComponent<TextMesh>();
        Play.Player.healthScript.health = 60;
        Play.For(0.2f);
        Assert.Equal("ARMOR: 60%", label.text);
        // The interstitial count is read before the death, so that the check below counts just the
        // request caused by this death.
        int ads = AdMobUIManager.sharedInstace().interstitialRequests;
        Play.Player.healthScript.health = 0;
        Play.For(0.2f);
        Assert.Equal("ARMOR: 0%", label.text);
        Assert.False(ReticuleController.sharedInstance().gameObject.active);
        Assert.Null(GameObject.Find("Aguler"));
        Assert.Empty(GUI.buttons);
        // The paused menu appears only after the further 3 seconds; its OnGUI still runs at
        // timeScale 0, so Restart can be clicked.
        Play.For(3);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new[] { "Restart", "Main Menu" }, GUI.buttons.Select(b => b.text));
        Assert.Equal(ads + 1, AdMobUIManager.sharedInstace().interstitialRequests);
        Scenes.Click("Restart");
        Assert.Equal(1, Time.timeScale);
        Assert.True(GameObject.Find("Player").active);
    }

    [Fact]
    public void FirstItemWaitsAtPointZeroAndMedicineRestoresArmour()
    {
        Play.Level(1);
        var medicine = GameObject.FindGameObjectWithTag("ItemMedicine");
        Assert.Equal(GameObject.Find("ItemPoint0").transform.position, medicine.transform.position);
        Play.Player.healthScript.health = 80;
        while (medicine != null) Host.Step(Frame);
        Assert.Equal(100, Play.Player.healthScript.health);
        // The player's own label reads "Armor", unlike the HUD's "ARMOR" label above.
        Assert.Equal("Armor: 100%", Play.Player.armorCountLabel.text);
        // The pickup sound is found by its copy name, the prefab name with "(Clone)".
        Assert.NotNull(GameObject.Find("ItemSound(Clone)"));
        Object.Instantiate(ItemSpawnController.sharedInstance().listOfItems[1], Play.Player.transform.position + new Vector3(0, 0, 3), Quaternion.identity);
        Play.For(0.5f);
        Assert.Equal("Missile: 15", Play.Player.missileCountLabel.text);
    }

    [Fact]
    public void FlyingTooLowOrIntoSceneryKillsThePlayer()
    {
        // At height 1.5 the plane is already too low, and one frame sets health to -1.
        Play.Level(1);
        Play.Player.transform.position = new Vector3(0, 1.5f, 0);
        Host.Step(Frame);
        Assert.Equal(-1, Play.Player.healthScript.health);
        // A second Play.Level resets the whole host, so the rock case starts from a fresh scene.
        Play.Level(1);
        Play.Player.transform.position = GameObject.Find("Rock").transform.position;
        Host.Step(Frame);
        Assert.Equal(-1, Play.Player.healthScript.health);
    }

    [Fact]
    public void MinimapIconShowsOnlyInsideTheRadar()
    {
        Play.Level(1);
        var enemy = Play.Enemy(0, 0, 200);
        Host.Step(Frame);
        Assert.False(enemy.minimapIcon.gameObject.active);
        // Shown at 60 ahead but hidden at 200 ahead, so the radar edge lies between these two
        // distances.
        enemy.transform.position = Play.Player.transform.position + new Vector3(0, 0, 60);
        Host.Step(Frame);
        Assert.True(enemy.minimapIcon.gameObject.active);
        enemy.transform.position = Play.Player.transform.position + new Vector3(0, 0, 200);
        Host.Step(Frame);
        Assert.False(enemy.minimapIcon.gameObject.active);
    }

    [Fact]
    public void ExperienceAddsUpAndKeepsTheBest()
    {
        Play.Level(1);
        PlayerPrefs.SetInt("bestXpCount", 40);
        var score = ScoreController.sharedInstance();
        // setXP adds to a running total, so 30 stays under the best of 40, and 30 + 20 = 50 then
        // replaces it.
        score.setXP(30);
        Assert.Equal(40, PlayerPrefs.GetInt("bestXpCount"));
        score.setXP(20);
        Assert.Equal("XP: 50", score.labelXPCount.text);
        Assert.Equal(50, PlayerPrefs.GetInt("bestXpCount"));
    }

    [Fact]
    public void HudBackgroundIsWidenedOnlyAboveTheBaseHeightAndPlacedAtTheTop()
    {
        Play.Level(1);
        var inset = GameObject.Find("HUDBackground").GetComponent<GUITexture>().pixelInset;
        // At 640 high the inset is x 20, y 592 and width 350; at 320 high it is x 10, y 272 and
        // width 300, so x halves, y stays 48 below the top and only the larger screen is widened.
        Assert.Equal((20f, 592f, 350f), (inset.x, inset.y, inset.width));
        Play.Level(1, () => Host.SetScreen(480, 320));
        inset = GameObject.Find("HUDBackground").GetComponent<GUITexture>().pixelInset;
        Assert.Equal((10f, 272f, 300f), (inset.x, inset.y, inset.width));
    }

    [Fact]
    public void SustainedLowFrameRateTurnsQualityDownAndAGoodOneBackUp()
    {
        Play.Level(1);
        var quality = QualityController.sharedInstance();
        // Start1 and Update1 are called by hand after each step, so the loop controls the frame
        // rate they see: Host.Step(1/20) gives a deltaTime of 0.05, 60 steps in 3 seconds.
        quality.Start1();
        void Run(float fps, float seconds)
        {
            for (int i = 0; i < seconds * fps; i++) { Host.Step(1 / fps); quality.Update1(); }
        }
        Run(20, 3);
        Assert.Equal("FrameRate = 20.00", quality.guiText.text);
        Assert.Equal(LightShadows.Hard, quality.directionalLight.shadows);
        Run(20, 3);
        Assert.Equal(LightShadows.None, quality.directionalLight.shadows);
        Assert.False(quality.dustStorm.active);
        Run(30, 7);
        Assert.Equal(LightShadows.Hard, quality.directionalLight.shadows);
        Assert.True(quality.dustStorm.active);
        Assert.Same(quality.fullQualityExposionPrefab, quality.getExplosionPrefab());
    }

    [Fact]
    public void TerrainTilesScrollBackAndComeRoundWhileThePlayerLives()
    {
        Play.Level(1);
        var tile = GameObject.Find("Terrain0").transform;
        tile.position = new Vector3(0, 0, -44.95f);
        Host.Step(Frame);
        // One second moves the tile from 35 to 32, 3 units a second, so the first frame carries it
        // past its back limit at -45 and it comes round to 35, turned about 180 degrees.
        Assert.Equal(35, tile.position.z);
        Assert.InRange(tile.rotation.eulerAngles.y, 179.9f, 200);
        Play.For(1);
        Assert.Equal(32, tile.position.z, 3);
        Play.Player.healthScript.health = 0;
        Play.For(1);
        // With the player dead, the tile stays at 32 for a whole second.
        Assert.Equal(32, tile.position.z, 3);
    }

    [Fact]
    public void HudContainerSlidesInToTheOriginThenDropsItsScript()
    {
        Play.Level(1);
        var container = GameObject.FindGameObjectWithTag("GUI");
        Assert.InRange(container.transform.position.y, 0.9f, 2);
        Play.For(2.2f);
        Assert.True(container.transform.position == Vector3.zero);
        // The slide ends exactly at the origin, and then the script removes itself from the
        // container.
        Assert.Null(container.GetComponent<ScrollGuiContainer>());
    }
}
