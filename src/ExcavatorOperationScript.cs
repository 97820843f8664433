/// <summary>
/// This script is responsible for all of the Excavator machine control like
/// rotating the machine body and arm.
/// </summary>
using UnityEngine;

public class ExcavatorOperationScript : MonoBehaviour
{
    private const int complete360 = 360; //360 degree
    /// <summary>
    /// These values index ExcavatorSounds, so that array needs at least five sources, since Dipper
    /// uses index 4.
    /// </summary>
    private const int Idle = 0;
    private const int ArmMovement = 1;
    private const int Rotation = 2;
    private const int Scoop = 3;
    private const int Dipper = 4;

    public Joystick leftJoystick; //Reference to all the on screen joystick
    public Joystick rightJoystick;
    public GUISkin guiSkin; //Reference to the Skin style to be used
    public Transform ExcavatorBodyParent; //Reference to the body
    public Transform RotationPoint;
    public Transform ExcavatorArmParent; //Reference to the arm
    public Transform ExcavatorArmRotationPoint;
    public Transform MovableArm;
    public Transform MovableArmRotationPoint;
    public Transform BucketTransform; //Reference to the bucket
    public Transform BucketRotationPoint;
    public AudioSource[] ExcavatorSounds;

    private Transform thisTransform;
    private GUITexture PauseT;
    private GUITexture Camera_T;
    private GUITexture LockoffT;
    private Vector2 absJoyPos, absJoyPosRight;
    public bool ScoopUp = false;
    /// <summary>
    /// ScoopDown is read by DipperTruckSnowCatch. It becomes true only when the bucket stops at its
    /// open limit, and any further bucket movement clears it.
    /// </summary>
    public bool ScoopDown = false;
    public bool dipperUp = false;
    public bool dipperDown = false;
    bool first = false;
    bool snd = false;
    public GameManager gameController;
    GameObject Buttons;

    void Start()
    {
        first = false;
        thisTransform = GetComponent<Transform>();
        // The sound slots ArmMovement (boom), Rotation (body swing), Scoop (bucket) and Dipper
        // (dipper arm) follow the order of the sources returned under SoundManager/ExcavatorSounds,
        // so reordering those children changes which sound plays for a motion.
        ExcavatorSounds = GameObject.Find("SoundManager/ExcavatorSounds").GetComponentsInChildren<AudioSource>();
        AudioSource[] DSounds = GameObject.Find("SoundManager/VehicleSounds").GetComponentsInChildren<AudioSource>();
        foreach (AudioSource src in DSounds)
        {
            src.enabled = false;
        }
        rigidbody.constraints = RigidbodyConstraints.FreezeAll; //Freezing the rigidbody constraints until operated
        ScoopUp = false;
        ScoopDown = false;
        dipperUp = false;
        dipperDown = false;
    }

    void Update()
    {
        // The button textures are found once, on the first frame that Buttons is null, from the
        // instantiated clone. They are reused for every hit test below.
        if (Buttons == null)
        {
            Buttons = GameObject.Find("ButtonsExc(Clone)");
            PauseT = Buttons.transform.FindChild("Pause").GetComponent<GUITexture>();
            Camera_T = Buttons.transform.FindChild("Camera").GetComponent<GUITexture>();
            LockoffT = Buttons.transform.FindChild("Lockoff").GetComponent<GUITexture>();
        }
        // A mouse release over Lockoff hands control back to driving. Touches are handled at the
        // end of Update.
        if (Input.GetMouseButtonUp(0) && LockoffT.HitTest(Input.mousePosition))
        {
            gameObject.GetComponent<ExcavatorScriptControl>().SwitchToDriving();
        }

        // The dipper pivot is looked up by name every frame, replacing any inspector value.
        MovableArmRotationPoint = GameObject.Find("DipperRotationPoint").GetComponent<Transform>();

        // In the Windows editor the keyboard axes give the stick magnitude. The direction tests
        // below accept either the joystick or the axes.
        if (Application.platform == RuntimePlatform.WindowsEditor)
            absJoyPos = new Vector2(Mathf.Abs(Input.GetAxis("Horizontal")), Mathf.Abs(Input.GetAxis("Vertical")));
        else
            absJoyPos = new Vector2(Mathf.Abs(leftJoystick.position.x), Mathf.Abs(leftJoystick.position.y));

        // The stronger stick axis picks one motion per frame: vertical drives the dipper and
        // horizontal swings the body. For example, (0.3, 0.8) moves the dipper only.
        if (absJoyPos.y > absJoyPos.x)
        {
            if (leftJoystick.position.y > 0 || (Input.GetAxis("Vertical") > 0))
            {
                // Dipper travel is limited by its world Euler z between 17 and 110 degrees, at 15
                // degrees per second. At a limit the sound stops and the arm holds.
                if (MovableArm.rotation.eulerAngles.z <= 110f)
                {
                    if (!ExcavatorSounds[Dipper].isPlaying)
                        ExcavatorSounds[Dipper].Play();
                    MovableArm.RotateAround(MovableArmRotationPoint.position, -MovableArmRotationPoint.right, Time.deltaTime * 15);
                }
                else
                {
                    if (ExcavatorSounds[Dipper].isPlaying)
                        ExcavatorSounds[Dipper].Stop();
                }
            }
            else if (leftJoystick.position.y < 0 || (Input.GetAxis("Vertical") < 0))
            {
                if (MovableArm.rotation.eulerAngles.z >= 17f)
                {
                    if (!ExcavatorSounds[Dipper].isPlaying)
                        ExcavatorSounds[Dipper].Play();
                    MovableArm.RotateAround(MovableArmRotationPoint.position, MovableArmRotationPoint.right, Time.deltaTime * 15);
                }
                else
                {
                    if (ExcavatorSounds[Dipper].isPlaying)
                        ExcavatorSounds[Dipper].Stop();
                }
            }
        }

        else if (absJoyPos.y < absJoyPos.x)
        {
            // The body swing has no angle limit. Its direction sign picks the positive or negative
            // up axis of RotationPoint.
            if (leftJoystick.position.x > 0 || (Input.GetAxis("Horizontal") > 0))
            {
                if (!ExcavatorSounds[Rotation].isPlaying)
                    ExcavatorSounds[Rotation].Play();
                ExcavatorBodyParent.RotateAround(RotationPoint.position, RotationPoint.up, Time.deltaTime * 15);
            }
            else if (leftJoystick.position.x < 0 || (Input.GetAxis("Horizontal") < 0))
            {
                if (!ExcavatorSounds[Rotation].isPlaying)
                    ExcavatorSounds[Rotation].Play();
                ExcavatorBodyParent.RotateAround(RotationPoint.position, -RotationPoint.up, Time.deltaTime * 15);
            }
        }
        else
        {
            // Reached only when both magnitudes are equal, such as with the stick centred. The
            // rotation sound is stopped only here.
            if (ExcavatorSounds[Rotation].isPlaying)
                ExcavatorSounds[Rotation].Stop();
            if (ExcavatorSounds[Dipper].isPlaying)
                ExcavatorSounds[Dipper].Stop();
        }

        if (Application.platform == RuntimePlatform.WindowsEditor)
            absJoyPosRight = new Vector2(Mathf.Abs(Input.GetAxis("Horizontal")), Mathf.Abs(Input.GetAxis("Vertical")));
        else
            absJoyPosRight = new Vector2(Mathf.Abs(rightJoystick.position.x), Mathf.Abs(rightJoystick.position.y));

        // A horizontal-dominant right stick tilts the bucket; a vertical-dominant one raises or
        // lowers the boom, ExcavatorArmParent.
        if (absJoyPosRight.x > absJoyPosRight.y)
        {
            if (rightJoystick.position.x < 0 || (Input.GetKey(KeyCode.J)))
            {
                // Curling rotates the bucket at 20 degrees per second while world x is at most 15
                // or at least 180. For example, 350 and 10 keep moving; 20 stops and sets ScoopUp.
                if (BucketTransform.rotation.eulerAngles.x <= 15)
                {
                    if (!ExcavatorSounds[Scoop].isPlaying)
                        ExcavatorSounds[Scoop].Play();

                    // Both flags are cleared while the bucket moves, so a dump counts only when
                    // the bucket is held at a limit.
                    ScoopUp = false;
                    ScoopDown = false;
                    BucketTransform.Rotate(Vector3.right * Time.deltaTime * 20);
                }
                else if (BucketTransform.rotation.eulerAngles.x >= 180f)
                {
                    if (!ExcavatorSounds[Scoop].isPlaying)
                        ExcavatorSounds[Scoop].Play();

                    ScoopUp = false;
                    ScoopDown = false;
                    BucketTransform.Rotate(Vector3.right * Time.deltaTime * 20);
                }
                else
                {
                    if (ExcavatorSounds[Scoop].isPlaying)
                        ExcavatorSounds[Scoop].Stop();
                    ScoopUp = true;
                }
            }
            else if (rightJoystick.position.x > 0 || (Input.GetKey(KeyCode.L)))
            {
                // Opening rotates back while x is at least 300 or at most 180. Starting at 20, x
                // passes 0 to 359 and stops at 299, which sets ScoopDown.
                if (BucketTransform.rotation.eulerAngles.x >= 300)
                {
                    if (!ExcavatorSounds[Scoop].isPlaying)
                        ExcavatorSounds[Scoop].Play();
                    ScoopDown = false;
                    ScoopUp = false;
                    BucketTransform.Rotate(Vector3.left * Time.deltaTime * 20);
                }
                else if (BucketTransform.rotation.eulerAngles.x <= 180f)
                {
                    if (!ExcavatorSounds[Scoop].isPlaying)
                        ExcavatorSounds[Scoop].Play();
                    ScoopDown = false;
                    ScoopUp = false;
                    BucketTransform.Rotate(Vector3.left * Time.deltaTime * 20);
                }
                else
                {
                    if (ExcavatorSounds[Scoop].isPlaying)
                        ExcavatorSounds[Scoop].Stop();
                    ScoopDown = true;
                }
            }
        }
        else if (absJoyPosRight.x < absJoyPosRight.y)
        {
            if (rightJoystick.position.y > 0 || (Input.GetKey(KeyCode.I)))
            {
                // The boom rises while its world z is at least 3 and lowers while it is at most
                // 40, at 10 degrees per second.
                if (ExcavatorArmParent.rotation.eulerAngles.z >= 3f)
                {
                    if (!ExcavatorSounds[ArmMovement].isPlaying)
                        ExcavatorSounds[ArmMovement].Play();
                    ExcavatorArmParent.Rotate(Vector3.back * Time.deltaTime * 10);
                }
                else
                {
                    if (ExcavatorSounds[ArmMovement].isPlaying)
                        ExcavatorSounds[ArmMovement].Stop();
                }
            }
            else if (rightJoystick.position.y < 0 || (Input.GetKey(KeyCode.K)))
            {
                if (ExcavatorArmParent.rotation.eulerAngles.z <= 40f)
                {
                    if (!ExcavatorSounds[ArmMovement].isPlaying)
                        ExcavatorSounds[ArmMovement].Play();
                    ExcavatorArmParent.Rotate(Vector3.forward * Time.deltaTime * 10);
                }
                else
                {
                    if (ExcavatorSounds[ArmMovement].isPlaying)
                        ExcavatorSounds[ArmMovement].Stop();
                }
            }
        }
        else
        {
            // The boom and bucket sounds stop only when both right-stick magnitudes are equal.
            if (ExcavatorSounds[ArmMovement].isPlaying)
                ExcavatorSounds[ArmMovement].Stop();
            if (ExcavatorSounds[Scoop].isPlaying)
                ExcavatorSounds[Scoop].Stop();
        }

        // A Lockoff release also stores ResumeSound as 1. Pause reacts on touch start, and only
        // during active play that is not already over, cleared or paused. A Camera release calls
        // SwitchCamera on CameraPositions.
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Ended && LockoffT.HitTest(touch.position))
            {
                gameObject.GetComponent<ExcavatorScriptControl>().SwitchToDriving();
                PlayerPrefs.SetInt("ResumeSound", 1);
            }
            if (gameController.isGamePlay && !gameController.isGameOver && !gameController.isLevelClear && !gameController.isPause)
                if (touch.phase == TouchPhase.Began && PauseT.HitTest(touch.position))
                {
                    gameController.isPause = true;
                }
            if (touch.phase == TouchPhase.Ended && Camera_T.HitTest(touch.position))
            {
                GameObject.Find("CameraPositions").GetComponent<CameraChangeScript>().SwitchCamera();
            }
        }
    }
}
