/*
 * Flies the player's fighter and fires its weapons. Each Update turns input into two values: the
 * joystick on Android, and the keyboard or mouse elsewhere. movementLeftRight is clamped to ±0.5,
 * with positive meaning left, and movementUpDown is clamped to ±1.5. These values bank the visible
 * model and yaw and pitch the plane. Idle input eases the roll back to zero, and straying too far
 * from the Origem object turns the plane back toward it. Update then calls shoot. Other scripts
 * reach this plane through sharedInstance, set in Awake, and the static playerTransform.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PlayerPlaneControl : MonoBehaviour
{
    public GameObject model;
    public float movementLeftRight;
    public float movementUpDown;
    public float speedRotation;
    public float turnLeftRightSpeed;
    public float moveUpDownSpeed;
    public GameObject bullet;
    public GameObject seeker;
    public float bulletWaitTime;
    public float seekerWaitTime;
    public GameObject[] listOfFighters;
    public float originalZ;
    public HealthScript healthScript;
    public TextMesh armorCountLabel;
    public TextMesh missileCountLabel;
    public int missileCount;
    public bool isMouse;
    public bool isMobile;
    public AudioSource shootaudio;
    public Transform leftGunPos;
    public Transform rightGunPos;
    public Transform[] listMissileSpawnPoint;
    public GUITexture buttonSeekerMissile;
    public GUITexture buttonMachine;
    /// <summary>
    /// The value -1 means a seeker missile may be launched. Any other value is the time of the last
    /// launch, which blocks the next launch until seekerWaitTime has passed. The field is static,
    /// so this state outlives the instance.
    /// </summary>
    [NonSerialized]
    public static float seekerLaunchTime = -1f;
    public float maxDistanceFromOrigem;

    [NonSerialized]
    public static Transform playerTransform;

    private float smoothVelocity;
    private float startShootingTime;
    /// <summary>
    /// This is the finger holding the machine gun button. A touch ending with this id stops the
    /// firing, and the field is set to -1 after that release.
    /// </summary>
    private int machinegunFingerId;
    private bool missileSide;
    private bool bulletSide;
    /// <summary>
    /// The index advances before each launch, so with three points the launches rotate through 1,
    /// 2, 0, 1, and so on.
    /// </summary>
    private int missileSpawnPointIndex;
    private float inclinationX;
    private float inclinationZ;
    private float smoothBackToOriginalX;

    private GameObject origem;
    public float movementSpeed;

	public PlayerPlaneControl()
	{
		// Volleys fire only when more than this many seconds have passed since the last one.
		this.bulletWaitTime = 0.04f;
		this.seekerWaitTime = 1f;
		// The step is applied per second. At this default, moving from 0 to the ±0.5 bank limit
		// takes 50 seconds of held input.
		this.movementSpeed = 0.01f;
	}

    [NonSerialized]
    private static PlayerPlaneControl instance;

    public virtual void Awake()
    {
        PlayerPlaneControl.instance = this;
    }

    public static PlayerPlaneControl sharedInstance()
    {
        return PlayerPlaneControl.instance;
    }

    public virtual void Start()
    {
        Screen.orientation = ScreenOrientation.Landscape;
        this.origem = GameObject.Find("Origem");
        int currentFighter = PlayerPrefs.GetInt("currentFighter");
        // If no fighter has been chosen, GetInt returns 0 and the first fighter model is
        // activated.
        this.listOfFighters[currentFighter].SetActiveRecursively(true);
    }

    public virtual void setMissileCount(int missileNumber)
    {
        // The change is added to the current count, so shoot passes -1 to spend a missile.
        this.missileCount += missileNumber;
        this.missileCountLabel.text = ("Missile: " + this.missileCount);
    }

    public virtual void setArmorCount(int damageCount)
    {
        // A positive value heals and a negative value damages. Only the upper bound is clamped,
        // for example 80 + 50 gives 100.
        this.healthScript.health = (this.healthScript.health + damageCount);
        if ((this.healthScript.health > 100))
        {
            this.healthScript.health = 100;
        }
        this.armorCountLabel.text = ("Armor: " + this.healthScript.health + "%");
    }

    public virtual void Update()
    {
        PlayerPlaneControl.playerTransform = this.transform;
        if ((Application.platform == RuntimePlatform.Android))
        {
            // Joystick right lowers movementLeftRight, which matches the keyboard, where right
            // decreases the value and left increases it.
            if ((Joystick.position.x > 0))
            {
                this.movementLeftRight -= (movementSpeed * Time.deltaTime);
                if ((this.movementLeftRight < -0.50f))
                {
                    this.movementLeftRight = -0.50f;
                }
            }
            else
            {
                if ((Joystick.position.x < 0))
                {
                    this.movementLeftRight += (movementSpeed * Time.deltaTime);
                    if ((this.movementLeftRight > 0.50f))
                    {
                        this.movementLeftRight = 0.50f;
                    }
                }
                else
                {
                    this.movementLeftRight = 0;
                }
            }
            if ((Joystick.position.y > 0))
            {
                this.movementUpDown += (movementSpeed * Time.deltaTime);
                if ((this.movementUpDown > 1.50f))
                {
                    this.movementUpDown = 1.50f;
                }
            }
            else
            {
                if ((Joystick.position.y < 0))
                {
                    this.movementUpDown -= (movementSpeed * Time.deltaTime);
                    if ((this.movementUpDown < -1.50f))
                    {
                        this.movementUpDown = -1.50f;
                    }
                }
                else
                {
                    this.movementUpDown = 0;
                }
            }
        }
        else
        {
            if ((Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A)))
            {
                this.movementLeftRight += (movementSpeed * Time.deltaTime);
                if ((this.movementLeftRight > 0.50f))
                {
                    this.movementLeftRight = 0.50f;
                }
            }
            else
            {
                if ((Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D)))
                {
                    this.movementLeftRight -= (movementSpeed * Time.deltaTime);
                    if ((this.movementLeftRight < -0.50f))
                    {
                        this.movementLeftRight = -0.50f;
                    }
                }
                else
                {
                    this.movementLeftRight = 0;
                }
            }
            // The whole test holds only while movementLeftRight is strictly between -0.5 and 0.5.
            // The plane therefore rolls only while the bank is still building, not once it is held
            // at the limit.
            if ((movementLeftRight == 0) || (!((movementLeftRight <= -0.50f)) && !((movementLeftRight >= 0.50f))))
            {
                transform.Rotate((((((Vector3.forward * movementLeftRight) * Time.deltaTime) * speedRotation))));
            }
            if ((Input.GetKey(KeyCode.UpArrow)))
            {
                this.movementUpDown += (movementSpeed * Time.deltaTime);
                if ((this.movementUpDown > 1.50f))
                {
                    this.movementUpDown = 1.50f;
                }
            }
            else
            {
                if ((Input.GetKey(KeyCode.DownArrow)))
                {
                    this.movementUpDown -= (movementSpeed * Time.deltaTime);
                    if ((this.movementUpDown < -1.50f))
                    {
                        this.movementUpDown = -1.50f;
                    }
                }
                else
                {
                    this.movementUpDown = 0;
                }
            }
            // Mouse mode overwrites the keyboard value with the cursor offset from screen centre,
            // giving +0.5 at the left edge and -0.5 at the right, as the keys do.
            if ((this.isMouse))
            {
                this.movementLeftRight = (0.50f - (Input.mousePosition.x / Screen.width));
            }
            if ((this.isMobile))
            {
                this.isMouse = false;
            }
        }
        // The target is the quaternion's raw z component, not an angle in degrees. The ±0.015
        // jitter gives a slight wobble, and 0.2 seconds is the smoothing time.
        float rotationZ = Mathf.SmoothDampAngle(model.transform.localRotation.z, (this.movementLeftRight + UnityEngine.Random.Range(-0.015f, 0.015f)), ref this.smoothVelocity, 0.20f);
        Quaternion modelRotation = model.transform.localRotation;
        modelRotation.z = rotationZ;
        model.transform.localRotation = modelRotation;
        if ((movementLeftRight != 0))
        {
            // The yaw falls as movementLeftRight rises. For example, turnLeftRightSpeed 60, a
            // value of 0.5 and a frame time of 0.02 take 0.6 degrees off y.
            float y = (transform.rotation.eulerAngles.y - ((((turnLeftRightSpeed * movementLeftRight) * Time.deltaTime))));
            Quaternion rotation = transform.rotation;
            Vector3 eulerAngles = rotation.eulerAngles;
            eulerAngles.y = y;
            rotation.eulerAngles = eulerAngles;
            transform.rotation = rotation;
        }
        if ((movementUpDown != 0))
        {
            transform.Rotate((((moveUpDownSpeed * movementUpDown) * Time.deltaTime)), 0, 0);
        }
        // With no input, roll is tweened back to 0 over 0.2 seconds. Any input stops the tween so
        // it does not fight the manual rotation.
        if (((movementLeftRight == 0) && (movementUpDown == 0)))
        {
            if ((transform.rotation.eulerAngles.z != 0))
            {
                Hashtable tweenargs = new Hashtable();
                tweenargs.Add("z", 0);
                tweenargs.Add("time", 0.20f);
                tweenargs.Add("easetype", iTween.EaseType.linear);
                iTween.RotateTo(gameObject, tweenargs);
            }
        }
        else
        {
            iTween.Stop(gameObject);
        }
        // Past maxDistanceFromOrigem the plane is pointed straight at Origem each frame, which
        // pulls it back toward the play area.
        if ((Vector3.Distance(transform.position, origem.transform.position) > maxDistanceFromOrigem))
        {
            transform.LookAt(origem.transform);
        }
        this.shoot();
    }

    public virtual void shoot()
    {
        // A tap on the missile button requests one launch. The machine gun button fires for as
        // long as the same finger stays down.
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                if (this.buttonSeekerMissile.HitTest(touch.position))
                {
                    this.missileSide = true;
                }
                else if (this.buttonMachine.HitTest(touch.position))
                {
                    this.bulletSide = true;
                    this.machinegunFingerId = touch.fingerId;
                }
            }
            else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                if (touch.fingerId == this.machinegunFingerId)
                {
                    this.bulletSide = false;
                    this.machinegunFingerId = -1;
                }
            }
        }
        if ((Input.GetKey(KeyCode.Space) || this.bulletSide))
        {
            float elapsed = Time.time - this.startShootingTime;
            // When bulletWaitTime is 0.04 and frames take about 0.0167 seconds, a volley fires
            // every third frame, one bullet from each gun.
            if (this.bulletWaitTime < elapsed)
            {
                if (!this.shootaudio.isPlaying)
                {
                    this.shootaudio.Play();
                }

                this.startShootingTime = Time.time;
                UnityEngine.Object.Instantiate(this.bullet, this.leftGunPos.position, this.leftGunPos.rotation);
                UnityEngine.Object.Instantiate(this.bullet, this.rightGunPos.position, this.rightGunPos.rotation);
            }
        }
        else
        {
            // Pause keeps the playback position, so the gun sound resumes where it stopped when
            // firing starts again.
            this.shootaudio.Pause();
        }
        if (Input.GetKey(KeyCode.W) || this.missileSide)
        {
            if (this.missileCount > 0)
            {            
                // missileSide is cleared only on an actual launch. A tap made with no missiles, or
                // during the cooldown, therefore stays pending.
                if (PlayerPlaneControl.seekerLaunchTime == -1)
                {
                    this.missileSide = false;
                    this.missileSpawnPointIndex++;
                    if (this.missileSpawnPointIndex >= this.listMissileSpawnPoint.Length)
                    {
                        this.missileSpawnPointIndex = 0;
                    }
                    UnityEngine.Object.Instantiate(this.seeker, this.listMissileSpawnPoint[this.missileSpawnPointIndex].position, transform.rotation);
                    PlayerPlaneControl.seekerLaunchTime = Time.time;
                    this.setMissileCount(-1);
                }
            }
        }
        // Once more than seekerWaitTime seconds have passed since the launch, the value goes back
        // to -1 and the next launch is allowed.
        if (!(PlayerPlaneControl.seekerLaunchTime <= 0))
        {
            if ((Time.time - PlayerPlaneControl.seekerLaunchTime) > this.seekerWaitTime)
            {
                PlayerPlaneControl.seekerLaunchTime = -1f;
            }
        }
    }
}
