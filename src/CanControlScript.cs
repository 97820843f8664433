/*
 * Drives a touch-controlled wheeled vehicle, tagged Truck or Excavator, together with its
 * on-screen controls. Start finds or loads the button prefab through loadresources, caches its
 * GUITexture children, sound clips and rest wheel angles, then sizes fonts from the screen width.
 * Update runs every frame: it reads touches and the mouse, sets WheelCollider motor and brake
 * torque, spins and steers the wheel meshes, counts down GoalTimer, and animates the gear handle
 * and the on-screen steering wheel. OnGUI draws the gear handle and the rotated wheel from the
 * state Update leaves behind. Collision and trigger callbacks change the health, off-road and
 * traffic-light flags, while the GameManager's flags decide which inputs take effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanControlScript : MonoBehaviour {
	/// <summary>
	/// Limit for SteerWheelAngle in degrees of on-screen wheel rotation. The colliders get a
	/// twentieth of that angle, so 500 allows up to 25 degrees at the front wheels.
	/// </summary>
	public float SteerMaxAngle = 500f;
	/// <summary>
	/// Offset added to SteerWheelRect.center to give the pivot OnGUI rotates the wheel texture
	/// around.
	/// </summary>
	public Vector2 steeringWheelPivotPos = Vector2.zero;
	/// <summary>
	/// Degrees per second the wheel turns back toward centre when no finger holds it. Start
	/// overwrites this with 600.
	/// </summary>
	public float WheelBackSpeed = 200f;
	/// <summary>
	/// fingerId of the touch holding the steering wheel; read only while WheelTouched is true.
	/// </summary>
	int touchId = -1; // touch id of steering wheel

	/// <summary>
	/// Indexes into soundManager.
	/// </summary>
	private const int EngineSound=0;
	private const int BrakeSound=1;
	private const int Horn=2;
	private const int EngineStart=3;

	/// <summary>
	/// Set by level_complete; once true, GoalTimer stops counting down.
	/// </summary>
	private bool levelClear;

	public GUISkin skin;
	public GUIStyle marksStyle;
	public GUIStyle timerStyle;
	public GUIStyle speedStyle;
	public GUIStyle pauseStyle;
	public GUIStyle cameraStyle;
	public GUIStyle gamePauseStyle;
	public GUIStyle textStyle;
	public GUIStyle writingStyle;
	public GUIStyle gradeStyle;

	public GameObject halo1;
	public GameObject halo2;

	public ParticleEmitter smoke;
	public ParticleEmitter rearSmoke;

	public WheelCollider FL,FR,RL,RR;

	public Text marksDisplay;
	public GameObject mainCanvas;

	int mins;
	int secs;
	int frac;
	/// <summary>
	/// Seconds remaining. It drops by deltaTime while started and the level is not clear, and
	/// Update formats it into levelTime.
	/// </summary>
	public float GoalTimer;


	public Transform FL_Transform, FR_Transform; 
	public Transform[] RearWheel_Transforms;
	/// <summary>
	/// Front collider steer angle, taken as SteerWheelAngle / 20 each frame.
	/// </summary>
	public float steerAngle;
	public float TopSpeed;
	public float ReverseTopSpeed;
	/// <summary>
	/// Recomputed every Update from the front-left wheel rpm and radius, so values written here
	/// from outside last one frame at most.
	/// </summary>
	public float CurrentSpeed;
	public float BrakeTorque = 20000.0f;
	public float AccelerationTorque=50;

	GUITexture AccTexture;
	GUITexture AccTouchedTexture;
	GUITexture BrakeTexture;
	GUITexture BrakeTouchedTexture;
	GUITexture PauseT;
	GUITexture gearT;
	GUITexture seatBeltOFF_T;
	GUITexture seatBeltON_T;
	GUITexture carOFF_T;
	GUITexture carON_T;
	GUITexture dashBoard_T;
	GUITexture Camera_T;
	GUITexture Horn_T;
	GUITexture Power_T;
	GUITexture PowerOn_T;
	GUITexture ExcLock_T;
	GUITexture Truck_T;
	GUITexture Exc_T;
	Texture2D truckHealthTex;
	Texture2D gearHandleTex;
	float truckHealthTexWidth;

	/// <summary>
	/// Set only when the gear animation finishes: true at gearVal 0, false at gearVal 1.
	/// </summary>
	public bool reverse;

	[HideInInspector]
	public bool seatBelt;
	[HideInInspector]
	public bool carON;

	[HideInInspector]
	public bool allowSeatBelt;
	[HideInInspector]
	public bool allowPause;

	[HideInInspector]
	public bool trafficLightCrossed;

	[HideInInspector]
	public bool offRoad;

	AudioClip click;
	AudioClip back;
	AudioClip CarCrash;
	AudioClip carEngineFX;
	AudioClip brakeFX;
	AudioClip startUpFX;
	AudioClip marksAddFX;
	AudioClip marksSubFX;
	bool zeroHealth;

	Texture GPBG;
	Texture LCBG;

	public  bool DisableButtons;
	public bool started;

	bool positive;
	bool truckHealthLerp;
	/// <summary>
	/// Direction of the next gear move: true moves gearVal toward 1 (forward), false toward 0
	/// (reverse).
	/// </summary>
	bool gearValPositive;

	bool levelClearAd;
	bool gameOverAd;
	bool nextLevelUnlocked;

	bool LevelCompleted;

	/// <summary>
	/// Set by a gear tap and cleared when gearVal lands exactly on 0 or 1.
	/// </summary>
	bool moveGear;

	string levelTime;
	string carSpeed;
	string levelGrade;
	int marks;

	GameObject playerAudio;

	public float SteerWheelSize;
	public  Texture2D steeringWheelTexture;
	/// <summary>
	/// Rotation in degrees applied to the drawn steering wheel, kept within plus or minus
	/// SteerMaxAngle.
	/// </summary>
	float SteerWheelAngle;
	public bool WheelTouched;
	/// <summary>
	/// Drawing rectangle in GUI coordinates, with y measured from the top of the screen.
	/// </summary>
	Rect SteerWheelRect;
	/// <summary>
	/// Larger grab area, also in GUI coordinates, that starts a wheel touch.
	/// </summary>
	Rect SteerWheelRect2;
	/// <summary>
	/// Centre of SteerWheelRect converted to touch coordinates, with y measured from the bottom.
	/// This is why y is Screen.height minus the rect centre.
	/// </summary>
	Vector2 SteerWheelCenter;
	/// <summary>
	/// Angle of the holding finger on the previous frame; each frame adds only the change from it.
	/// </summary>
	float SteerWheelTempAngle;

	float offRoadTimer;

	Vector2 touchPos;

	GameObject Buttons;

	Behaviour haloLight1;
	Behaviour haloLight2;

	/// <summary>
	/// Starts at 100, loses 15 per counted collision and stops at 0.
	/// </summary>
	float truckHealth;
	float val;
	/// <summary>
	/// 1 means forward and 0 means reverse. OnGUI uses it to place the gear handle and Update
	/// animates it between the two.
	/// </summary>
	float gearVal;

	float initialWheelSteerAngleFL;
	float initialWheelSteerAngleFR;

	/// <summary>
	/// Runs from 0 up to 1 after a hit. It feeds the green and blue channels of
	/// truckHealthTexColor, so the colour goes from red back to white.
	/// </summary>
	float truckHealthVal;
	Color truckHealthTexColor;

	Color normalColor;

	GameObject Joysticks;

	bool GamePaused;

	bool powerMode;

	public AudioSource[] soundManager;

	public GameManager gameController;

	/// <summary>
	/// Show or hide the button root; both do nothing when no button object was found.
	/// </summary>
	public void EnableButtons(){

		if (Buttons != null) {
			Buttons.gameObject.SetActive(true);
		}

	}
	public void DestoryButtons(){
	
		if (Buttons != null) {
			Buttons.gameObject.SetActive(false);
		}

	}
	/// <summary>
	/// Fills Buttons from a prefab only when it is still null and the tag matches, then looks up
	/// every named child. Each FindChild lookup needs Buttons set and that child present.
	/// </summary>
	public void loadresources()
	{
		mainCanvas=GameObject.Find("Canvas");
		if (Buttons == null && this.gameObject.tag == "Truck") {

			Buttons = Instantiate (Resources.Load ("ButtonsTruck", typeof(GameObject))) as GameObject;

		}
		if (Buttons == null && this.gameObject.tag == "Excavator") {

			Buttons = Instantiate (Resources.Load ("ButtonsExc", typeof(GameObject))) as GameObject;
		}


		AccTexture = Buttons.transform.FindChild ("Acc").GetComponent<GUITexture> ();
		AccTouchedTexture= Buttons.transform.FindChild("AccTouched").GetComponent<GUITexture>();
		BrakeTexture= Buttons.transform.FindChild("Brake").GetComponent<GUITexture>();
		BrakeTouchedTexture= Buttons.transform.FindChild("BrakeTouched").GetComponent<GUITexture>();
		PauseT= Buttons.transform.FindChild("Pause").GetComponent<GUITexture>();
		gearT=Buttons.transform.FindChild("Gear").GetComponent<GUITexture>();
		seatBeltON_T=Buttons.transform.FindChild("SeatBeltON").GetComponent<GUITexture>();
		seatBeltOFF_T=Buttons.transform.FindChild("SeatBeltOFF").GetComponent<GUITexture>();
		Camera_T=Buttons.transform.FindChild("Camera").GetComponent<GUITexture>();
		carON_T=Buttons.transform.FindChild("CarON").GetComponent<GUITexture>();
		Horn_T=Buttons.transform.FindChild("Horn").GetComponent<GUITexture>();

		GPBG = Resources.Load("bgGP", typeof(Texture)) as Texture;
		LCBG = Resources.Load("bgLC", typeof(Texture)) as Texture;

		Truck_T=Buttons.transform.FindChild("Truck").GetComponent<GUITexture>();
		ExcLock_T=Buttons.transform.FindChild("Lock").GetComponent<GUITexture>();
		Exc_T=Buttons.transform.FindChild("Tipper").GetComponent<GUITexture>();

		truckHealthTex = Resources.Load ("redcolor", typeof(Texture2D)) as Texture2D;
		gearHandleTex = Resources.Load ("GearHandleTex", typeof(Texture2D)) as Texture2D;

		// Scene index 2 hides the vehicle-switch buttons. Update skips its tag-based toggling in
		// that scene, so they stay hidden there.
		if (Application.loadedLevel == 2) {

			Truck_T.gameObject.SetActive (false);
			ExcLock_T.gameObject.SetActive (false);
			Exc_T.gameObject.SetActive (false);

		}


		// Clips come from Resources paths; a missing path leaves the field null.
		click = Resources.Load("Sounds/Click", typeof(AudioClip)) as AudioClip;
		back=Resources.Load("Sounds/Back", typeof(AudioClip)) as AudioClip;
		carEngineFX = Resources.Load ("Evnolor Sounds/Cat_EngineSound",typeof(AudioClip)) as AudioClip;
		brakeFX = Resources.Load ("Evnolor Sounds/brakes",typeof(AudioClip)) as AudioClip;
		startUpFX =Resources.Load ("Evnolor Sounds/EngineStart",typeof(AudioClip)) as AudioClip;
		marksAddFX=Resources.Load("Sounds/MarksAdd", typeof(AudioClip)) as AudioClip;
		marksSubFX=Resources.Load("Sounds/MarksSubtract", typeof(AudioClip)) as AudioClip;
		CarCrash=Resources.Load("Sounds/CarCrash", typeof(AudioClip)) as AudioClip;


	}

	void Start () {

		powerMode = false;

		levelClearAd = false;
		gameOverAd = false;

		Joysticks = GameObject.Find("Joysticks");
		if (Joysticks != null) {

			Joysticks.gameObject.SetActive(false);
		}

		// The sound indexes rely on the child order matching EngineSound, BrakeSound, Horn,
		// EngineStart.
		soundManager=GameObject.Find("SoundManager/VehicleSounds").GetComponentsInChildren<AudioSource>();

		foreach (AudioSource c in soundManager) {
		
			c.enabled = true;

		}

		// The controls are looked up by name, then by tag, and only loaded from Resources when
		// neither exists; loadresources needs the object tagged Truck or Excavator, or Buttons
		// stays null. Either way loadresources takes the buttons, textures and sounds.
		Buttons = GameObject.Find ("Buttons");
		if (Buttons == null) {
			Buttons = GameObject.FindGameObjectWithTag ("Buttons");

		}

		loadresources ();


		offRoad=false;
		trafficLightCrossed = false;

		nextLevelUnlocked=false;


		// The engine clip loops on the object's own AudioSource, and Update sets its pitch every
		// frame.
		GetComponent<AudioSource>().clip=carEngineFX;
		GetComponent<AudioSource>().loop=true;


		allowSeatBelt=false;
		allowPause=false;

		gearValPositive=false;
		moveGear=false;

		seatBelt=false;
		carON=false;
		LevelCompleted=false;

		// The Halo components are looked up by type name. They light while the brake is pressed
		// and go out on release or with no touches.
		haloLight1=halo1.GetComponent("Halo") as Behaviour;
		haloLight2=halo2.GetComponent("Halo") as Behaviour;
		haloLight1.enabled=false;
		haloLight2.enabled=false;

		seatBeltON_T.gameObject.SetActive (seatBelt);
		seatBeltOFF_T.gameObject.SetActive (!seatBelt);
		carON_T.gameObject.SetActive (true);

		// Sizes scale with screen width using integer division: at width 1280, marks get 32 and
		// the timer gets 51.
		marksStyle.fontSize=Screen.width*25/1000;
		timerStyle.fontSize=Screen.width*40/1000;
		speedStyle.fontSize=Screen.width*50/1000;
		pauseStyle.fontSize=Screen.width*50/1000;
		cameraStyle.fontSize=Screen.width*65/1000;
		// The skin needs at least two custom styles.
		skin.customStyles[0].fontSize=Screen.width*45/1000;
		skin.customStyles[1].fontSize=Screen.width*45/1000;
		gamePauseStyle.fontSize=Screen.width*100/1000;
		textStyle.fontSize=Screen.width*35/1000;
		writingStyle.fontSize=Screen.width*35/1000;
		gradeStyle.fontSize=Screen.width*75/1000;

		reverse=false;
		marks=0;
		gearVal=1;
		WheelBackSpeed=600.0f;
		// The rest yaw of each front mesh is stored so steering is added to it instead of
		// replacing it.
		initialWheelSteerAngleFL=FL_Transform.localEulerAngles.y;
		initialWheelSteerAngleFR=FR_Transform.localEulerAngles.y;
		val=1;
		zeroHealth=false;
		DisableButtons=false;
		truckHealthTexWidth=1.0f;
		started=false;
		offRoadTimer=0;
		levelClear = false;

		positive=false;
		truckHealthLerp=false;

		Time.timeScale = 1;
		truckHealth = 100;
		truckHealthVal=0.0f;
		truckHealthTexColor=new Color(1,1,1,0.5f);
		normalColor=new Color(1,1,1,1);

		carSpeed="000";

		Time.timeScale=1;

		Buttons.SetActive(true);
		DisableButtons=false;

		GetComponent<Rigidbody>().centerOfMass = new Vector3(0,0.5f,0);

		WheelTouched=false;
		// The rectangle is square because its size uses width twice. At 1280x720 it is 320 by 320
		// at (25.6, 396), which puts SteerWheelCenter at (185.6, 164) in touch coordinates.
		SteerWheelRect = new Rect(Screen.width*0.02f,Screen.height*0.55f,Screen.width*0.25f,Screen.width*0.25f);
		SteerWheelRect2 = new Rect(0f,Screen.height*0.53f,Screen.width*0.29f,Screen.width*0.29f);
		SteerWheelCenter = new Vector2(SteerWheelRect.x + SteerWheelRect.width*0.5f, Screen.height - SteerWheelRect.y - SteerWheelRect.height*0.5f);
		SteerWheelAngle=0.0f;

		playerAudio = transform.FindChild("CarAudio").gameObject;

		// Only the exact value "FALSE" mutes the listener; any other value, including a missing
		// key, gives full volume.
		if(PlayerPrefs.GetString("Sound")=="FALSE")
			AudioListener.volume =0;
		else
			AudioListener.volume =1;
	}

	void Awake () {
	
	}

	/// <summary>
	/// Plays on the CarAudio child so one-shot effects overlap the engine loop on this object's
	/// source.
	/// </summary>
	public void PlaySound(AudioClip clip) {
		playerAudio.GetComponent<AudioSource>().PlayOneShot(clip);
	}

	void PlayMyAudio() {
		GetComponent<AudioSource>().Play();
	}

	void CheckNextLevel() {

	}

	/// <summary>
	/// These toggle the same three buttons Update sets by tag, and skip any button that is null.
	/// </summary>
	public void isExcavator() {

		if (Exc_T != null) {
			Exc_T.gameObject.SetActive (false);
		}

		if (ExcLock_T != null) {
			ExcLock_T.gameObject.SetActive (true);
		}

		if (Truck_T != null) {
			Truck_T.gameObject.SetActive (true);
		}
	}

	public void isTruck() {

		if (Exc_T != null) {
			Exc_T.gameObject.SetActive (true);
		}

		if (ExcLock_T != null) {
			ExcLock_T.gameObject.SetActive (false);
		}

		if (Truck_T != null) {
			Truck_T.gameObject.SetActive (false);
		}
	}

	public void  StopEngineSound(){
		soundManager[EngineSound].Stop ();
	}
	/// <summary>
	/// Stop before Play restarts the engine clip from its start.
	/// </summary>
	public void  ResumeEngineSound(){
	
		soundManager[EngineSound].Stop ();
		soundManager[EngineSound].Play ();

	}

	void Update () {

		if (Application.loadedLevel != 2)
		{
			if (this.gameObject.tag == "Excavator")
			{
				Exc_T.gameObject.SetActive (false);
				ExcLock_T.gameObject.SetActive (true);
				Truck_T.gameObject.SetActive (true);
			}
			if (this.gameObject.tag == "Truck") {
				Exc_T.gameObject.SetActive (true);
				ExcLock_T.gameObject.SetActive (false);
				Truck_T.gameObject.SetActive (false);
			}

		}

		// Each step lerps toward an overshoot target so gearVal crosses the end value in a finite
		// number of frames. Going from 0 toward 1.2 at rate 0.06, it passes 1 after about 29
		// frames, so the timing depends on frame rate.
		if (moveGear) {

			if(gearValPositive)
			{

				gearVal=Mathf.Lerp(gearVal,1.20f,0.06f);
				if(gearVal>=1.0f)
				{
					gearVal=1.0f;
					gearValPositive=false;
					reverse=false;
					moveGear=false;
				}

			}
			else
			{
				gearVal=Mathf.Lerp(gearVal,-0.20f,0.06f);
				if(gearVal<=0.0f)
				{
					gearVal=0.0f;
					gearValPositive=true;
					reverse=true;
					moveGear=false;
				}

			}

		}

		// The same overshoot idea applies here: at rate 0.01 from 0, truckHealthVal reaches 1
		// after about 179 frames.
		if (truckHealthLerp) {

			truckHealthVal=Mathf.Lerp(truckHealthVal,1.2f,0.01f);


			if(truckHealthVal>=1.0f)
			{
				truckHealthLerp=false;
				truckHealthVal=1.0f;
			}


			truckHealthTexColor=new Color(1,truckHealthVal,truckHealthVal,0.5f);

		}
		// Shows the buttons again whenever gameplay is on and they are inactive.
		if (gameController.isGamePlay && !Buttons.activeInHierarchy)
        {
			Buttons.SetActive (true);

        }


		if (CurrentSpeed < 0) {

			CurrentSpeed = -CurrentSpeed;
		}

		#region Timer
		if (!levelClear && started) {

			GoalTimer -= Time.deltaTime;
		}

		// With 75.25 seconds left this gives 1, 15 and 25, so levelTime is "01:15:25". Once
		// GoalTimer passes below zero the parts turn negative.
		mins = (int)(GoalTimer / 60);
		secs = (int)(GoalTimer % 60);
		frac = (int)((GoalTimer * 100) % 100);
		levelTime = string.Format ("{0:00}:{1:00}:{2:00}", mins, secs, frac);

		#endregion

		#region Speed

		// The value is signed with rpm and then rounded. For example, radius 0.5 and rpm 300 give
		// 6 × 0.5 × 300 × 60 / 1000 = 54. carSpeed shows the absolute value padded to three
		// digits.
		CurrentSpeed=6f * FL.radius  * FL.rpm * 60.0f / 1000f;
		CurrentSpeed=Mathf.Round(CurrentSpeed);
		carSpeed= Mathf.Abs(CurrentSpeed).ToString("000");
		// Pitch rises with speed from 0.75; at half of TopSpeed it is 1.25.
		soundManager[EngineSound].pitch=Mathf.Abs(CurrentSpeed/TopSpeed)+0.75f;
		GetComponent<AudioSource>().pitch=Mathf.Abs(CurrentSpeed/TopSpeed)+0.75f;



		#endregion

		steerAngle=SteerWheelAngle/20.0f;


		// Mouse release on the switch buttons does the same as a touch release further down. This
		// path checks only DisableButtons and carON, not the GameManager flags.
		if(gameObject.tag=="Excavator")
		{
			if(Input.GetMouseButtonUp(0))
			{
				if(Truck_T.HitTest(Input.mousePosition))
				{
					if(!DisableButtons)
					{
						if(carON)
							gameObject.GetComponent<VehicleSwitch>().SwitchToTruck();
					}

				}

			}

			if(Input.GetMouseButtonUp(0))
			{
				if(ExcLock_T.HitTest(Input.mousePosition))
				{
					if(!DisableButtons)
					{
						if(carON)
							gameObject.GetComponent<ExcavatorScriptControl>().SwitchToExcavator();
					}

				}

			}
		}



		if(gameObject.tag=="Truck")
		{

			if(Input.GetMouseButtonUp(0))
			{
				if(Exc_T.HitTest(Input.mousePosition))
				{
					if(!DisableButtons)
					{
						if(carON)
							gameObject.GetComponent<VehicleSwitch>().SwitchFromTruck();
					}

				}

			}
		}




		FL.steerAngle=steerAngle;
		FR.steerAngle=steerAngle;

		// rpm / 60 × 360 is degrees per second; at 120 rpm a mesh turns 720 degrees per second.
		// All rear meshes follow the RR collider.
		FR_Transform.Rotate(0,0, FR.rpm / 60 * 360 * Time.deltaTime);
		FL_Transform.Rotate(0,0, FL.rpm / 60 * 360 * Time.deltaTime);

		for (int i=0,j=RearWheel_Transforms.Length ;i<j ;i++ )
		{

			RearWheel_Transforms [i].Rotate (0, 0, RR.rpm / 60 * 360 * Time.deltaTime);

		}





		// The mesh yaw is the rest angle plus 1.75 × steerAngle, so a collider angle of 10 shows
		// as 17.5 degrees. Only y is replaced, so the spin from Rotate on x and z is kept.
		FR_Transform.localEulerAngles=new Vector3(FR_Transform.localEulerAngles.x,initialWheelSteerAngleFR + (steerAngle) * 1.75f,FR_Transform.localEulerAngles.z);
		FL_Transform.localEulerAngles=new Vector3(FL_Transform.localEulerAngles.x, initialWheelSteerAngleFL + (steerAngle) * 1.75f,FL_Transform.localEulerAngles.z);


		#region No touch
		// With no fingers down, motor torque is cut and a coasting brake is applied. With the
		// default BrakeTorque that is 2000 below TopSpeed and 10000 at or above it.
		if(Input.touchCount == 0)
		{
			FL.motorTorque = 0;
			FR.motorTorque = 0;
			RL.motorTorque = 0;
			RR.motorTorque = 0;

			if(CurrentSpeed<TopSpeed)
			{
				FL.brakeTorque=BrakeTorque/10;
				FR.brakeTorque=BrakeTorque/10;
				RL.brakeTorque=BrakeTorque/10;
				RR.brakeTorque=BrakeTorque/10;
			}
			else
			{
				FL.brakeTorque=BrakeTorque/2;
				FR.brakeTorque=BrakeTorque/2;
				RL.brakeTorque=BrakeTorque/2;
				RR.brakeTorque=BrakeTorque/2;
			}

			haloLight1.enabled=false;
			haloLight2.enabled=false;
		} 
		#endregion

		#region Touch
		foreach(Touch touch in Input.touches)
		{

			// Pedals, pause, horn, gear and the switch buttons respond only during unpaused play
			// after the engine has started. The ignition and camera buttons below are outside this
			// gate.
			if(gameController.isGamePlay && !gameController.isPause && !gameController.isGameOver && !gameController.isLevelClear && started) {
				if(touch.phase==TouchPhase.Began && PauseT.HitTest(touch.position))
				{
					Buttons.SetActive(false);
					gameController.isPause=true;
				}
				if(touch.phase==TouchPhase.Began && Horn_T.HitTest(touch.position) && !soundManager[Horn].isPlaying)
				{
					soundManager[Horn].Play();
				}
				// A tap starts the gear only when gearVal sits exactly at an end, which the
				// animation sets when it finishes. Taps during a move are ignored.
				if(touch.phase==TouchPhase.Began && gearT.HitTest(touch.position) && !DisableButtons)
				{
					if(gearVal==1.0f || gearVal==0f)
					{
						moveGear=true;	
					}

				}

				if(gameObject.tag=="Excavator")
				{
					if(touch.phase==TouchPhase.Ended)
					{
						if(Truck_T.HitTest(touch.position))
						{
							if(!DisableButtons)
							{
								if(carON)
									gameObject.GetComponent<VehicleSwitch>().SwitchToTruck();
							}

						}

					}

					if(touch.phase==TouchPhase.Ended)
					{
						if(ExcLock_T.HitTest(touch.position))
						{
							if(!DisableButtons)
							{
								if(carON)
									gameObject.GetComponent<ExcavatorScriptControl>().SwitchToExcavator();
							}

						}

					}
				}

				if(gameObject.tag=="Truck")
				{
					if(touch.phase==TouchPhase.Ended)
					{
						
						if(Exc_T.HitTest(touch.position))
						{
							if(!DisableButtons)
							{
								if(carON)
									gameObject.GetComponent<VehicleSwitch>().SwitchFromTruck();
							}

						}

					}
				}



				// Torque is set only on Moved touches. A finger held still leaves the last torque
				// and brake values in place, because the no-touch branch does not run while it is
				// down.
				if(touch.phase== TouchPhase.Moved)
				{
					if(AccTexture.HitTest(touch.position) || AccTouchedTexture.HitTest(touch.position))
					{
						if(!DisableButtons)
						{
							if(carON)
							{
								if(AccTexture.gameObject.activeInHierarchy)
								{
									AccTexture.gameObject.SetActive(false);
									AccTouchedTexture.gameObject.SetActive(true);
								}


								// accMult falls as speed nears the top. With TopSpeed 60 and
								// CurrentSpeed 20 it is 5, so each wheel gets 5 × 50 × 0.02 = 5
								// with a fixedDeltaTime of 0.02.
								if(CurrentSpeed<=TopSpeed && !reverse)
								{

									float accMult=Mathf.Abs((TopSpeed-CurrentSpeed)/10)+1;

									int pow=1;

									if(CurrentSpeed<=20 && powerMode)
									{

										pow=1;

									}

									FL.motorTorque =pow* accMult*AccelerationTorque * Time.fixedDeltaTime;
									FR.motorTorque =pow* accMult*AccelerationTorque * Time.fixedDeltaTime;
									RL.motorTorque =pow* accMult*AccelerationTorque * Time.fixedDeltaTime;
									RR.motorTorque =pow* accMult*AccelerationTorque * Time.fixedDeltaTime;

									FL.brakeTorque = 0;
									FR.brakeTorque = 0;
									RL.brakeTorque = 0;
									RR.brakeTorque = 0;
								}
								else if(CurrentSpeed-TopSpeed>0 && !reverse)
								{
									FL.brakeTorque=BrakeTorque;
									FR.brakeTorque=BrakeTorque;
									RL.brakeTorque=BrakeTorque;
									RR.brakeTorque=BrakeTorque;
								}
								else if(CurrentSpeed>=ReverseTopSpeed && reverse)
								{
									float accMult=Mathf.Abs((-1*ReverseTopSpeed-(-1)*CurrentSpeed)/10)+1;
									int pow=1;

									if(CurrentSpeed<=20 && powerMode)
									{
										
										pow=1;
										
									}
									FL.motorTorque = -1*(pow*accMult*AccelerationTorque * Time.fixedDeltaTime);
									FR.motorTorque = -1*(pow*accMult*AccelerationTorque * Time.fixedDeltaTime);
									RL.motorTorque = -1*(pow*accMult*AccelerationTorque * Time.fixedDeltaTime);
									RR.motorTorque = -1*(pow*accMult*AccelerationTorque * Time.fixedDeltaTime);

									FL.brakeTorque = 0;
									FR.brakeTorque = 0;
									RL.brakeTorque = 0;
									RR.brakeTorque = 0;
								}
								else
								{
									FL.motorTorque = 0;
									FR.motorTorque = 0;
									RL.motorTorque = 0;
									RR.motorTorque = 0;

								}

								// Moving against the chosen gear applies full brake. This
								// overrides the zero brake set just above in the same frame.
								if(CurrentSpeed<0 && !reverse)
								{
									FL.brakeTorque=BrakeTorque;
									FR.brakeTorque=BrakeTorque;
									RL.brakeTorque=BrakeTorque;
									RR.brakeTorque=BrakeTorque;
								}
								else if(CurrentSpeed>0 && reverse)
								{
									FL.brakeTorque=BrakeTorque;
									FR.brakeTorque=BrakeTorque;
									RL.brakeTorque=BrakeTorque;
									RR.brakeTorque=BrakeTorque;
								}
							}
						}

					}



				}

				// Lifting off the pedal cuts motor torque and leaves a light brake, 4000 with the
				// default BrakeTorque.
				if(touch.phase== TouchPhase.Ended)
				{
					if(AccTexture.HitTest(touch.position) || AccTouchedTexture.HitTest(touch.position))
					{
						if(AccTouchedTexture.gameObject.activeInHierarchy)
						{
							AccTouchedTexture.gameObject.SetActive(false);
							AccTexture.gameObject.SetActive(true);
						}

						FL.motorTorque = 0;
						FR.motorTorque = 0;
						RL.motorTorque = 0;
						RR.motorTorque = 0;
						FL.brakeTorque=BrakeTorque/5;
						FR.brakeTorque=BrakeTorque/5;
						RL.brakeTorque=BrakeTorque/5;
						RR.brakeTorque=BrakeTorque/5;



					}
				}




				if(touch.phase == TouchPhase.Moved)
				{
					if(BrakeTexture.HitTest(touch.position) || BrakeTouchedTexture.HitTest(touch.position))
					{
						if(carON)
						{
							// The brake sound starts only if it is not already playing, so holding
							// the pedal does not restart it each frame.
							if(!soundManager[BrakeSound].isPlaying)
							{
								soundManager[BrakeSound].Play();
							}
							if(BrakeTexture.gameObject.activeInHierarchy)
							{
								BrakeTexture.gameObject.SetActive(false);
								BrakeTouchedTexture.gameObject.SetActive(true);
							}

							FL.brakeTorque=BrakeTorque;
							FR.brakeTorque=BrakeTorque;
							RL.brakeTorque=BrakeTorque;
							RR.brakeTorque=BrakeTorque;
							haloLight1.enabled=true;
							haloLight2.enabled=true;
						}
					}
				}
				if(touch.phase == TouchPhase.Ended)
				{
					if(BrakeTexture.HitTest(touch.position) || BrakeTouchedTexture.HitTest(touch.position))
					{
						if(BrakeTouchedTexture.gameObject.activeInHierarchy)
						{
							BrakeTouchedTexture.gameObject.SetActive(false);
							BrakeTexture.gameObject.SetActive(true);
						}
						FL.brakeTorque=0;
						FR.brakeTorque=0;
						RL.brakeTorque=0;
						RR.brakeTorque=0;
						haloLight1.enabled=false;
						haloLight2.enabled=false;
					}
				}


		


			}
			// The first ignition press sets started, which begins the timer and unlocks the gated
			// controls. It also plays the start clip and schedules the engine loop 2 seconds
			// later.
			if(touch.phase == TouchPhase.Ended && carON_T.HitTest(touch.position))
			{
				if(!carON)
				{
					started=true;	
					soundManager[EngineStart].Play();
					Invoke("EngineStartSound",2.0f);
				}
			

				carON=true;
				carON_T.gameObject.SetActive(false);

			}


			if(touch.phase == TouchPhase.Ended && Camera_T.HitTest(touch.position))
			{
				gameObject.GetComponentInChildren<CameraChangeScript>().SwitchCamera();

			}

		} 
		#endregion


		#region Steering Wheel

		if (WheelTouched) {
			foreach( Touch touch in Input.touches ) {
				// If the holding finger is not found this frame, touchPos keeps its last value.
				if( touch.fingerId == touchId ) { // WheelTouched
					touchPos = touch.position;
					if( touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
						WheelTouched = false;
					}
				}
				
			}

			// Vector2.Angle is unsigned, from 0 to 180, so the side of the centre the finger is on
			// gives the sign. Moving from straight up to straight right adds 90 degrees.
			float newAngle = Vector2.Angle( Vector2.up, touchPos-SteerWheelCenter); // Calculate angle between player touch and wheel up

			// Touches within 20 pixels of the centre are skipped, because a small offset there
			// makes the angle jump.
			if (Vector2.Distance (touchPos, SteerWheelCenter) > 20)
			{
				if (touchPos.x > SteerWheelCenter.x) {
					SteerWheelAngle += (newAngle-SteerWheelTempAngle);
				} else {
					SteerWheelAngle -= (newAngle-SteerWheelTempAngle);
				}
			}



			if (SteerWheelAngle > SteerMaxAngle) {  // Clamp angle between min and max value
				SteerWheelAngle = SteerMaxAngle;
			} else if (SteerWheelAngle < -SteerMaxAngle) {
				SteerWheelAngle = -SteerMaxAngle;
			}
			
			
			SteerWheelTempAngle = newAngle;
			
		} else {
			foreach( Touch touchWheel in Input.touches ) {
				if(touchWheel.phase == TouchPhase.Began || touchWheel.phase == TouchPhase.Moved ) {
					
					// The touch y is flipped to GUI coordinates to match the rectangle. The start
					// angle is stored so the first held frame adds no turn.
					if( SteerWheelRect2.Contains(new Vector2( touchWheel.position.x, Screen.height-touchWheel.position.y ) ) ) { 
						WheelTouched = true;
						SteerWheelTempAngle = Vector2.Angle(Vector2.up, touchWheel.position-SteerWheelCenter);
						touchId = touchWheel.fingerId;
					}
				}
				
			}
			// Returns the wheel to centre at a fixed rate. From 30 degrees at 600 per second and
			// 0.016 s frames it goes 20.4, 10.8, 1.2, then snaps to 0 because the step is larger
			// than what is left.
			if( !Mathf.Approximately(0,SteerWheelAngle) ) {
				
				float deltaAngle = WheelBackSpeed * Time.deltaTime;
				if( Mathf.Abs(deltaAngle) > Mathf.Abs(SteerWheelAngle) ) {
					SteerWheelAngle = 0;
				} else if(SteerWheelAngle>0){
					
					SteerWheelAngle -= deltaAngle;
				}
				else
				{
					SteerWheelAngle += deltaAngle;
				}
				
				
			}
		}


		#endregion

	}

	void CallGameOver()
	{
	}


	/// <summary>
	/// Runs 2 seconds after ignition. It starts the looping engine only if the car is still on and
	/// the engine is not already playing.
	/// </summary>
	void EngineStartSound()
	{
	

		if (carON && !soundManager[EngineSound].isPlaying) {
			
			soundManager[EngineSound].Play ();
			soundManager[EngineSound].loop = true;
		
		}
	}
	void OnCollisionEnter(Collision other)
	{
		// Every contact except IgnoreCollision costs 15 health. The red flash starts only for tags
		// other than trafficCar and RoadBarrier.
		if (other.gameObject.tag != "IgnoreCollision") {
						
			truckHealth -= 15.0f;
			if(other.gameObject.tag=="trafficCar")
			{
			}
			else if(other.gameObject.tag!="RoadBarrier")
			{
				truckHealthLerp=true;
			}

			truckHealthVal=0.0f;
			if(truckHealth<0)
				truckHealth=0;

		}
		
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "TrafficLight") {

			// A red-light crossing is flagged only when TrafficLights.CheckPlayerPosition accepts
			// the position. It is not flagged while an off-road flag is shown, and it clears after
			// 3 seconds.
			if (other.GetComponent<TrafficLights>().CheckPlayerPosition(this.transform.position)) {

				if(other.GetComponent<TrafficLights>().redON && !trafficLightCrossed && !offRoad)
				{
					
					trafficLightCrossed=true;
					Invoke("DisableTrafficMsg",3.0f);
					
				}
				
				}
			
				
			}
		}

	void DisableTrafficMsg() {

		trafficLightCrossed=false;
		
	}

	void OnCollisionStay(Collision other) {

		// Contact time with these two named objects adds up, and the timer is not reset when
		// contact ends. Every 5 accumulated seconds, offRoad is raised for 3 seconds unless a
		// traffic flag is already showing.
		if (other.gameObject.name == "Sidewalk2_TurnA" || other.gameObject.name == "Terrain") {
				
			offRoadTimer += Time.deltaTime;
			
			if (offRoadTimer >= 5.0f) {
				
				if(!trafficLightCrossed && !offRoad)
				{
					offRoad = true;
					
					Invoke("DisableOffRoadTexture",3.0f);
				}
				offRoadTimer = 0;
			}
			
		}
		}
	
	void DisableOffRoadTexture() {
		
		offRoad = false;
		
	}
	
	/// <summary>
	/// Adds mks to marks and clones marksDisplay as a green "+mks" label beside the canvas
	/// position. The label is parented to the canvas and destroyed after 2 seconds, and the add
	/// sound plays.
	/// </summary>
	public void addMarks(int mks) {

		marks+=mks;

		Vector3 screenPos = new Vector3 (mainCanvas.transform.position.x +marksDisplay.rectTransform.rect.width / 2, mainCanvas.transform.position.y + marksDisplay.rectTransform.rect.height * 1.5f,
		                                  mainCanvas.transform.position.z);




		Text scoreText = (Text)Instantiate (marksDisplay, screenPos, mainCanvas.transform.rotation); 
		scoreText.text = "+" + mks;
		scoreText.color=Color.green;
		scoreText.transform.parent = mainCanvas.transform;

		Destroy (scoreText.gameObject, 2f);

		PlaySound (marksAddFX);


	}

	/// <summary>
	/// Changes marks with no label or sound.
	/// </summary>
	public void adjustMarks(int mks) {
		marks += mks;


	
	}

	void OnGUI() {

		if (gameController.isGamePlay && !gameController.isPause && !gameController.isGameOver && !gameController.isLevelClear) {

			GUI.color=normalColor;
			// The handle's top is 0.45H − 0.075H × gearVal. At a height of 720 that is 270 in
			// forward and 324 in reverse.
			GUI.DrawTexture(new Rect(Screen.width*0.907f,(Screen.height*0.45f) - (Screen.height*0.075f*gearVal),Screen.width*0.0375f,Screen.height*0.075f),gearHandleTex);

			}


		GUI.depth = -2;

		GUI.skin = skin;


		if (gameController.isGamePlay && !gameController.isPause && !gameController.isGameOver && !gameController.isLevelClear) {
			// The matrix is saved and restored so the rotation applies only to the wheel texture.
			Matrix4x4 backup_matrix = GUI.matrix;			
			GUIUtility.RotateAroundPivot(SteerWheelAngle, SteerWheelRect.center+steeringWheelPivotPos); 
			GUI.DrawTexture(SteerWheelRect,steeringWheelTexture); 
			GUI.matrix = backup_matrix;
		}

	}

	public void level_complete()
	{
		levelClear=true;
		CheckNextLevel ();

		// The game only counts as complete after level 10 with at least 50 marks, the same
		// threshold that colours the grade green. Levels 2 to 10 share one scene, so the level is
		// read from the GameManager, not from the scene's name.
		if (gameController.Level == 10 && marks >= 50) {
		
			PlayerPrefs.SetString("GameComplete","TRUE");
		}
		
		completeLevel();
		
		
	}
	
	
	/// <summary>
	/// Does nothing when zeroHealth is set. Otherwise it stores the grade and colours it green at
	/// 50 marks or more, red below.
	/// </summary>
	void completeLevel () {
		
		if (!zeroHealth) {
			LevelCompleted=true;
			
			levelGrade=Grade();
			
			if(marks>=50)
			{
				gradeStyle.normal.textColor=Color.green;
			}
			else
			{
				gradeStyle.normal.textColor=Color.red;
			}
			
			if(levelClearAd)
			{
				
			}
			
		}
	}



	void ActivateButtons() {
		Buttons.SetActive (true);
	}
	
	/// <summary>
	/// The bands cover every integer, so a grade is always returned: 85 gives "A" and 49 gives "F".
	/// </summary>
	string Grade() {
		string Grade = string.Empty;
		
		if (marks >= 90)
			Grade="A1";
		else if (marks >= 80 && marks < 90)
			Grade="A";
		else if (marks >= 70 && marks < 80)
			Grade="B";
		else if ( marks >= 60 && marks < 70)
			Grade="C";
		else if (marks >= 50 && marks < 60)
			Grade="D";
		else if (marks < 50)
			Grade="F";
		
		return Grade;
	}
	
}
