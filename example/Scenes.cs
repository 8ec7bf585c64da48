// The engine's part of the game: builds the levels from the game's own scripts, joined as the
// engine's scenes would join them, with blank placeholders for the art. Level 0 is the main menu,
// level 1 the battle; level 2 (Missions) has no scene in this code.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Register stores one builder per level number in Host.levels. Battle joins the game's scripts by
/// setting their public fields, and the helpers below make, shape and turn into prefabs the objects
/// it needs.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// One step of 1/30 second. Program passes it to Host.Step each frame, so 30 steps make one
    /// second of play, and Play turns 2 seconds into Math.Round(2 / Frame) = 60 steps.
    /// </summary>
    public const float Frame = 1 / 30f;
    /// <summary>
    /// The ground gets this layer and the player's HeightController gets the mask 1 &lt;&lt; 8 =
    /// 256, whose only set bit is this layer.
    /// </summary>
    public const int GroundLayer = 8;
    /// <summary>
    /// Every label made by Label, in order of making. Its count sets where the next label goes, and
    /// Program prints their texts in this order.
    /// </summary>
    public static readonly List<TextMesh> hudLabels = new List<TextMesh>();

    public static void Register()
    {
        Host.levels[0] = MainMenuLevel;
        Host.levels[1] = Battle;
        Host.levels[2] = () => Console.WriteLine("Level 2 (Missions) was asked for: this code has no scene for it.");
    }

    // Clicks the GUI button drawn with this label at its centre and plays that frame.
    public static void Click(string label)
    {
        var (rect, _) = GUI.buttons.Find(b => b.text == label);
        // GUI rectangles count y down from the top while Host.Click takes y from the bottom, so y
        // is flipped: a button at y 100, 60 high, on a 320-pixel screen is clicked at 320 - 100 -
        // 30 = 190.
        Host.Click(rect.x + rect.width / 2, Screen.height - rect.y - rect.height / 2);
        Host.Step(Frame);
    }

    static void MainMenuLevel()
    {
        var menu = Make("MainMenu").AddComponent<MainMenu>();
        menu.guiSkin = new GUISkin();
        menu.guiSkin_480x320 = new GUISkin();
        menu.menuTexture = new Texture();
    }

    static void Battle()
    {
        // Cleared first because Label appends and places each label by the list's count; otherwise
        // a reloaded battle would place its labels below the earlier ones.
        hudLabels.Clear();
        // Both effects are made once and shared. The explosion goes to both HealthScripts and the
        // quality controller, and the smoke to both HealthScripts and both missile prefabs.
        var explosion = Host.Prefab(Make("Explosion"));
        var smoke = Host.Prefab(Make("Smoke"));
        Make("Origem", null, 0, 10, 60);
        // 4000 wide and 2 high, centred at y -1, so its top face lies at y 0.
        var ground = Box(Make("Ground", null, 0, -1, 0), 4000, 2, 4000);
        ground.layer = GroundLayer;
        // Tagged scenery, which Bullet destroys itself on; the trigger spans y 0 to 20 around
        // (-40, 10, 90).
        Box(Make("Rock", null, -40, 10, 90, "scenery"), 10, 20, 10, true).AddComponent<SceneCollider>();
        for (int i = 0; i < 2; i++) Make("Terrain" + i, null, 0, 0, 40 * i - 5).AddComponent<TerrianMovement>();

        // The Player tag is what enemy bullets look for in Bullet.OnTriggerEnter.
        var player = Box(Make("Player", null, 0, 10, 0, "Player"), 2, 1, 2);
        var engine = player.AddComponent<AudioSource>();
        var health = player.AddComponent<HealthScript>();
        health.smoke = smoke;
        health.explosionFXPrefab = explosion;
        var fighter = player.AddComponent<FighterController>();
        fighter.speed = 7;
        fighter.maximumY = 30;
        var height = player.AddComponent<HeightController>();
        height.minimalHeight = 2;
        height.layerMask = 1 << GroundLayer;
        var control = player.AddComponent<PlayerPlaneControl>();
        control.model = Shown(Make("Model", player.transform));
        // Three fighter models, all inactive at start; listOfFighterSpeedFactor and listOfMaxSpeed
        // below also hold three entries each.
        control.listOfFighters = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            control.listOfFighters[i] = Shown(Make("Fighter" + i, control.model.transform));
            control.listOfFighters[i].active = false;
        }
        control.turnLeftRightSpeed = 90;
        control.moveUpDownSpeed = 30;
        control.speedRotation = 60;
        control.movementSpeed = 2;
        // A player bullet moves 80 units a second for 1.5 seconds, about 120 units; the enemy
        // bullet below gets 40 for 2 seconds, 80 units.
        control.bullet = Bullet("PlayerBullet", 80, 1.5f);
        control.seeker = Missile("seeker", true, 30, smoke);
        control.healthScript = health;
        control.missileCount = 10;
        control.maxDistanceFromOrigem = 150;
        control.shootaudio = Make("GunSound", player.transform).AddComponent<AudioSource>();
        // The player's rotation is still identity here, so these offsets are both world and local
        // offsets.
        control.leftGunPos = Make("LeftGun", player.transform, -1, 0, 1.5f).transform;
        control.rightGunPos = Make("RightGun", player.transform, 1, 0, 1.5f).transform;
        control.listMissileSpawnPoint = new[] { Make("MissilePointLeft", player.transform, -0.8f, -0.3f, 0.5f).transform, Make("MissilePointRight", player.transform, 0.8f, -0.3f, 0.5f).transform };
        // The trigger is 40 deep and centred 30 ahead, so an enemy between 10 and 50 units ahead,
        // and within 8 to either side or up and down, enters ReticuleController's volume.
        Box(Make("ReticleVolume", player.transform, 0, 0, 30), 16, 16, 40, true).AddComponent<ReticuleController>();
        Box(Make("RadarVolume", player.transform), 160, 80, 160, true).AddComponent<RadarLimitController>();

        var camera = Make("Main Camera", null, 0, 13, -3);
        camera.AddComponent<Camera>();
        var follow = camera.AddComponent<SmoothFollow3D>();
        follow.target = player.transform;
        camera.AddComponent<CameraScript>();

        // The HUD camera looks along +Z from far below the world: 320 screen pixels to a unit.
        var hud = Make("HUD Camera", null, 0, -500, 0);
        var hudCamera = hud.AddComponent<Camera>();
        hudCamera.orthographicSize = 1;
        var power = hud.AddComponent<EnginePowerController>();
        var bars = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            // Five bars 0.25 apart, y from -0.75 to 0.25, 5 ahead of the HUD camera; only bars 0
            // to 2 start drawn.
            bars[i] = Box(Shown(Make("Power" + i, hud.transform, 1.25f, -0.75f + 0.25f * i, 5)), 0.2f, 0.2f, 0.1f).transform;
            bars[i].renderer.enabled = i <= 2;
        }
        power.buttonPower10 = bars[0];
        power.buttonPower25 = bars[1];
        power.buttonPower50 = bars[2];
        power.buttonPower75 = bars[3];
        power.buttonPower100 = bars[4];
        power.cameraHUD = hudCamera;
        power.smoothFollow3D = follow;
        power.fighterController = fighter;
        power.engineSound = engine;
        power.listOfFighterSpeedFactor = new[] { 1f, 1.2f, 1.5f };
        // Label places each label 0.1 below the last: Armor at y 0.9, Missile 0.8, Speed 0.7, XP
        // 0.6 and Health 0.5.
        control.armorCountLabel = Label(hud, "ArmorLabel", "Armor: 100%");
        control.missileCountLabel = Label(hud, "MissileLabel", "Missile: 10");
        var speedLabel = Label(hud, "SpeedLabel", "");
        var speedometer = speedLabel.gameObject.AddComponent<Speedometer>();
        speedometer.textMesh = speedLabel;
        speedometer.fighterController = fighter;
        speedometer.listOfMaxSpeed = new[] { 900f, 1000f, 1200f };
        var xpLabel = Label(hud, "XPLabel", "XP: 0");
        xpLabel.gameObject.AddComponent<ScoreController>().labelXPCount = xpLabel;
        control.buttonSeekerMissile = Inset(Make("MissileButton", hud.transform), 620, 20, 100, 100);
        control.buttonMachine = Inset(Make("GunButton", hud.transform), 740, 20, 100, 100);
        var background = Make("HUDBackground", hud.transform);
        background.AddComponent<HUDController>().backbroundHUD = Inset(background, 10, 0, 300, 48);

        var joystick = Make("Joystick");
        // Joystick.Update measures touches against this inset, whose centre is (100, 100) and
        // half-size 80: a touch at (180, 100) gives a stick x of 1, and one at (60, 100) gives
        // -0.5.
        Inset(joystick, 20, 20, 160, 160);
        joystick.AddComponent<Joystick>();
        var container = Make("GUIContainer", null, 0, 0, 0, "GUI");
        container.AddComponent<ScrollGuiContainer>();
        var healthLabel = Label(hud, "HealthLabel", "ARMOR: 100%");
        var display = healthLabel.gameObject.AddComponent<HealthDisplay>();
        display.text3dHealth = healthLabel;
        display.cameraHUD = hud;
        // The pause menu is an object of its own; HealthDisplay only holds a reference to its
        // controller.
        display.menuPauseController = Make("PauseMenu").AddComponent<MenuPauseController>();
        display.aguler = Make("Aguler", container.transform);
        display.altimeter = Make("Altimeter", container.transform);
        display.panelHUD = container;
        display.playerPlaneObject = player;
        display.smoothFollow3D = follow;
        display.joystick = joystick.transform;

        var quality = Make("Quality");
        quality.AddComponent<GUIText>();
        var qualityController = quality.AddComponent<QualityController>();
        qualityController.dustStorm = Make("DustStorm");
        qualityController.fullQualityExposionPrefab = explosion;
        qualityController.lowQualityExposionPrefab = Host.Prefab(Make("SmallExplosion"));
        qualityController.directionalLight = Make("Directional Light").AddComponent<Light>();
        qualityController.directionalLight.shadows = LightShadows.Hard;

        // The enemy template sits at the origin with tag enemy, the tag player bullets look for.
        // Every field is set before Host.Prefab turns it into the prefab that the spawn points
        // use.
        var enemy = Box(Make("Enemy", null, 0, 0, 0, "enemy"), 3, 2, 3);
        var enemyHealth = enemy.AddComponent<HealthScript>();
        enemyHealth.smoke = smoke;
        enemyHealth.explosionFXPrefab = explosion;
        var ai = enemy.AddComponent<EnemyPlaneAI>();
        ai.enemyType = EnemyType.F117;
        ai.bullet = Bullet("EnemyBullet", 40, 2);
        ai.seekerPrefab = Missile("seekForPlayer", false, 20, smoke);
        ai.minimapIcon = Make("MinimapIcon", enemy.transform).transform;
        ai.minimapIcon.gameObject.active = false;
        ai.leftGunPosition = Make("LeftGun", enemy.transform, -1, 0, 1.5f).transform;
        ai.rightGunPosition = Make("RightGun", enemy.transform, 1, 0, 1.5f).transform;
        ai.model = Shown(Make("Model", enemy.transform));
        ai.playerFighterReticle = Make("Reticle", enemy.transform);
        ai.playerFighterReticle.active = false;
        ai.minimumShotDistance = 40;
        ai.maximumLookAtDistance = 10;
        ai.maxDistanceFromOrigem = 200;
        ai.maximumY = 30;
        ai.minimumY = 3;
        ai.timeBeforeSeekPlayer = 3;
        ai.speed = 5;
        Host.Prefab(enemy);
        var spawner = Make("SpawnPointController").AddComponent<SpawnPointController>();
        spawner.timeBetweenSpawn = 20;
        spawner.maximumEnemyNumber = 6;
        spawner.listOfSpawnPoints = new SpawnPoint[2];
        for (int i = 0; i < 2; i++)
        {
            // The spawn points sit at x -30 and 30, 120 ahead of the player's start.
            var spawnPoint = Make("SpawnPoint" + i, null, 60 * i - 30, 12, 120).AddComponent<SpawnPoint>();
            spawnPoint.listOfEnemyPrefab = new[] { enemy };
            // Made while the spawn point still has identity rotation, so their local offsets are
            // (-5, 0, 0) and (5, 0, 0).
            spawnPoint.listOfPoints = new[] { Shown(Make("Point", spawnPoint.transform, -5, 0, 0)).transform, Shown(Make("Point", spawnPoint.transform, 5, 0, 0)).transform };
            // Turning 180 degrees about Y makes the spawn point face -Z, toward the player's
            // start, and carries its children round: the point at local x -5 ends up at world x +5
            // from the spawn point.
            spawnPoint.transform.rotation = Quaternion.Euler(0, 180, 0);
            spawner.listOfSpawnPoints[i] = spawnPoint;
        }

        var items = Make("ItemSpawnController").AddComponent<ItemSpawnController>();
        items.listOfItems = new[] { Item("Medicine", "ItemMedicine"), Item("MissileItem", "ItemMissile") };
        items.listOfSpawnPoint = new[] { Shown(Make("ItemPoint0", null, 0, 10, 30)).transform, Shown(Make("ItemPoint1", null, -25, 10, 60)).transform,
            Shown(Make("ItemPoint2", null, 25, 10, 60)).transform, Shown(Make("ItemPoint3", null, 0, 16, 100)).transform };
        items.timeBetweenSpawn = 15;
        items.maximumItemNumber = 3;
    }

    // Placed at this offset from the parent, or from the origin.
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
    {
        var gameObject = new GameObject(name) { tag = tag };
        // The world position is set before the parent, and the parent setter keeps world position.
        // So (x, y, z) becomes the local offset only while the parent's rotation is identity, as
        // it is for every parent here when its children are made.
        gameObject.transform.position = (parent == null ? Vector3.zero : parent.position) + new Vector3(x, y, z);
        gameObject.transform.parent = parent;
        return gameObject;
    }

    static GameObject Box(GameObject gameObject, float x, float y, float z, bool isTrigger = false)
    {
        var collider = gameObject.AddComponent<Collider>();
        collider.size = new Vector3(x, y, z);
        collider.isTrigger = isTrigger;
        return gameObject;
    }

    static GameObject Shown(GameObject gameObject)
    {
        gameObject.AddComponent<Renderer>();
        return gameObject;
    }

    static GUITexture Inset(GameObject gameObject, float x, float y, float width, float height)
    {
        var texture = gameObject.AddComponent<GUITexture>();
        texture.pixelInset = new Rect(x, y, width, height);
        return texture;
    }

    static TextMesh Label(GameObject hud, string name, string text)
    {
        // y = 0.9 - 0.1 × the labels made so far, at x -1.2 and 5 ahead of the HUD camera.
        var label = Make(name, hud.transform, -1.2f, 0.9f - 0.1f * hudLabels.Count, 5).AddComponent<TextMesh>();
        label.text = text;
        hudLabels.Add(label);
        return label;
    }

    static GameObject Bullet(string tag, float speed, float lifetime)
    {
        // The bullet's tag and name are both the argument. Bullet.OnTriggerEnter tests this tag,
        // so it must be PlayerBullet or EnemyBullet for hits to count.
        var bullet = Box(Make(tag, null, 0, 0, 0, tag), 1.5f, 1.5f, 1.5f, true).AddComponent<Bullet>();
        bullet.speed = speed;
        bullet.lifetime = lifetime;
        return Host.Prefab(bullet.gameObject);
    }

    static GameObject Missile(string tag, bool seekForEnemy, float speed, GameObject smoke)
    {
        var seeker = Box(Make("Missile", null, 0, 0, 0, tag), 1, 1, 1, true).AddComponent<Seeker>();
        seeker.seekForEnemy = seekForEnemy;
        seeker.speed = speed;
        seeker.lifetime = 8;
        seeker.lookingSpeed = 5;
        seeker.smoke = smoke.transform;
        return Host.Prefab(seeker.gameObject);
    }

    static GameObject Item(string name, string tag)
    {
        var item = Box(Make(name, null, 0, 0, 0, tag), 2, 2, 2, true).AddComponent<Item>();
        item.getItemSoundPrefab = Host.Prefab(Make("ItemSound"));
        item.getItemSoundPrefab.AddComponent<AudioSource>();
        return Host.Prefab(item.gameObject);
    }
}
