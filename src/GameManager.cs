/*
 * Runs the game flow for one excavator scene. Start reads the level number saved under
 * "CurrentLevel", turns on that level's object group, picks the objective text and raises an intro
 * overlay. After that, Update and OnGUI share a set of public and private flags that act as a
 * state machine. Update forces isGamePlay off whenever any overlay flag is up, hides the truck and
 * excavator button sets, mutes audio and remembers which sets to bring back. OnGUI draws whichever
 * overlay is up and flips the flags back when a button is pressed or the screen is tapped. Scene
 * index 2 gets its own intro instead of a stored level number, and PlayerPrefs holds unlock
 * progress, the rate-dialog choice and one-shot markers for each overlay.
 */
using UnityEngine;

public class GameManager : MonoBehaviour 
{
	/// <summary>
	/// Copied from PlayerPrefs "CurrentLevel" in Start, which gives 0 if the key was never written.
	/// It selects the object group and the objective text, and the level-clear panel uses it to
	/// decide the next level.
	/// </summary>
	public int Level;
    /// <summary>
    /// When true, the rate dialog draws the tick style 31 in the right-hand slot instead of the
    /// clickable rate button.
    /// </summary>
    private bool showTick;
    /// <summary>
    /// Start raises it in every scene except index 2; a touch or key on the objective screen clears
    /// it and starts gameplay.
    /// </summary>
    public bool isObjective;
    public bool isPause;
    public bool isLevelClear;
    public bool isGameOver;
	public bool isGamePlay;
	public bool isInstruction; 


	/// <summary>
	/// Start raises it only in scene 2. While it is up, Update keeps isGamePlay false, and the
	/// else-if chain in OnGUI suppresses the pause, game-over and level-clear panels.
	/// </summary>
	public bool isLevel1;
	[HideInInspector]
	bool fillinghole;
	[HideInInspector]
	bool loadingtruck;
	[HideInInspector]
	bool fillingtruckhole;
	bool level10;
	/// <summary>
	/// Record that a button set was visible when gameplay stopped. Update then reactivates only
	/// those sets, and only once, when isGamePlay returns.
	/// </summary>
	bool ExcOn;
	bool TruckOn;
	/// <summary>
	/// Looked up under "HydraulicExcavatorPrefab" in Start outside scene 2, and its doneOnce is
	/// reset to false on every load of such a scene.
	/// </summary>
	public BucketPickerScript again;
	public Texture rateUsDialogue;
	/// <summary>
	/// Each array holds one level's scene objects. Start deactivates the other arrays first and
	/// activates the current one last, so an object listed in two arrays ends up active.
	/// </summary>
	public GameObject [] Level2Objects;
	public GameObject [] Level3Objects;
	public GameObject [] Level4Objects;
	public GameObject [] Level5Objects;
	public GameObject [] Level6Objects;
	public GameObject [] Level7Objects;
	public GameObject [] Level8Objects;
	public GameObject [] Level9Objects;
	public GameObject [] Level10Objects;
	public GameObject [] Level10bObjects;
	/// <summary>
	/// Requests the rate dialog. Only the exit buttons set it, and only while "RateUs" is still 0.
	/// </summary>
	private bool dialogue;
	/// <summary>
	/// One-shot trigger for other scripts. On the next Update it becomes isLevelClear and clears
	/// itself.
	/// </summary>
	public bool LevelClear;

	//FX
	private AudioClip clickFX;
	private AudioClip backFX;

	public GUISkin skin;
	public Texture buttonsTexture;
	public bool once;

    /// <summary>
    /// Found by the "(Clone)" suffix, so they match instantiated copies of the button prefabs
    /// rather than the prefabs themselves.
    /// </summary>
    private GameObject ButtonsTruck;
    private GameObject ButtonsExc;
    private GUITexture Pause;

    /// <summary>
    /// Latches so the matching PlayerPrefs marker is written once per overlay entry. Only
    /// isPauseAds is reset, by Resume, so death and clear markers fire at most once per scene load.
    /// </summary>
    private bool isPauseAds;
    private bool isDeathAds;
    private bool isLevelClearAds;



	// Use this for initialization
	void Start () 
	{
		
        // Resets every flag because the same component starts fresh on each scene load, including
        // restarts through LoadLevel.
        ExcOn = false;
        TruckOn = false;
        isPause = false;
		isGameOver=false;
		isGamePlay = false;
		isLevelClear=false;
		dialogue = false;
        isPauseAds = false;
        isDeathAds = false;
        showTick = false;
        isLevelClearAds = false;
		Level = PlayerPrefs.GetInt ("CurrentLevel");
        // Outside scene 2 the button sets must already exist when Start runs. Pause is read from
        // the excavator set when it is present, otherwise from the truck set, so at least one of
        // the two must be found.
        if (Application.loadedLevel != 2)
        {
            ButtonsTruck = GameObject.Find("ButtonsTruck(Clone)");
            ButtonsExc = GameObject.Find("ButtonsExc(Clone)");
            if (ButtonsExc == null)
                Pause = ButtonsTruck.transform.FindChild("Pause").GetComponent<GUITexture>();
            else
                Pause = ButtonsExc.transform.FindChild("Pause").GetComponent<GUITexture>();
        }
		// Only levels 2 to 10 match a block. Any other value, such as 0 from a missing key, leaves
		// every group as placed in the scene and sets no objective flag, so the objective screen
		// shows only its title and prompt.
		if (Application.loadedLevel != 2) {
			if (Level == 10) {

				for (int i = 0; i < Level2Objects.Length; i++) {
					Level2Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level3Objects.Length; i++) {
					Level3Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level4Objects.Length; i++) {
					Level4Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level5Objects.Length; i++) {
					Level5Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level6Objects.Length; i++) {
					Level6Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level7Objects.Length; i++) {
					Level7Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level8Objects.Length; i++) {
					Level8Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level9Objects.Length; i++) {
					Level9Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level10Objects.Length; i++) {
					Level10Objects [i].SetActive (true);
				}

				// Level 10 combines loading and filling, so it gets its own flag and three
				// objective lines instead of reusing the others.
				level10 = true;
			}


			if (Level == 9) {

				for (int i = 0; i < Level2Objects.Length; i++) {
					Level2Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level3Objects.Length; i++) {
					Level3Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level4Objects.Length; i++) {
					Level4Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level5Objects.Length; i++) {
					Level5Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level6Objects.Length; i++) {
					Level6Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level7Objects.Length; i++) {
					Level7Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level8Objects.Length; i++) {
					Level8Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level10Objects.Length; i++) {
					Level10Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level9Objects.Length; i++) {
					Level9Objects [i].SetActive (true);
				}
				fillingtruckhole=true;
			}


			if (Level == 8) {

				for (int i = 0; i < Level2Objects.Length; i++) {
					Level2Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level3Objects.Length; i++) {
					Level3Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level4Objects.Length; i++) {
					Level4Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level5Objects.Length; i++) {
					Level5Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level6Objects.Length; i++) {
					Level6Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level7Objects.Length; i++) {
					Level7Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level9Objects.Length; i++) {
					Level9Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level10Objects.Length; i++) {
					Level10Objects [i].SetActive (false);
				}

				for (int i = 0; i < Level8Objects.Length; i++) {
					Level8Objects [i].SetActive (true);
				}
				loadingtruck =true;
			}




			if (Level == 7) {

				for (int i = 0; i < Level2Objects.Length; i++) {
					Level2Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level3Objects.Length; i++) {
					Level3Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level4Objects.Length; i++) {
					Level4Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level5Objects.Length; i++) {
					Level5Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level6Objects.Length; i++) {
					Level6Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level8Objects.Length; i++) {
					Level8Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level9Objects.Length; i++) {
					Level9Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level10Objects.Length; i++) {
					Level10Objects [i].SetActive (false);
				}

				for (int i = 0; i < Level7Objects.Length; i++) {
					Level7Objects [i].SetActive (true);
				}
				fillingtruckhole=true;
			}

			if (Level == 6) {

				for (int i = 0; i < Level2Objects.Length; i++) {
					Level2Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level3Objects.Length; i++) {
					Level3Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level4Objects.Length; i++) {
					Level4Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level5Objects.Length; i++) {
					Level5Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level7Objects.Length; i++) {
					Level7Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level8Objects.Length; i++) {
					Level8Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level9Objects.Length; i++) {
					Level9Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level10Objects.Length; i++) {
					Level10Objects [i].SetActive (false);
				}

				for (int i = 0; i < Level6Objects.Length; i++) {
					Level6Objects [i].SetActive (true);
				}
				loadingtruck =true;
			}

			if (Level == 5) {

				for (int i = 0; i < Level2Objects.Length; i++) {
					Level2Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level3Objects.Length; i++) {
					Level3Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level4Objects.Length; i++) {
					Level4Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level6Objects.Length; i++) {
					Level6Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level7Objects.Length; i++) {
					Level7Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level8Objects.Length; i++) {
					Level8Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level9Objects.Length; i++) {
					Level9Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level10Objects.Length; i++) {
					Level10Objects [i].SetActive (false);
				}

				for (int i = 0; i < Level5Objects.Length; i++) {
					Level5Objects [i].SetActive (true);
				}
				fillingtruckhole=true;
			}





			if (Level == 4) {

				for (int i = 0; i < Level2Objects.Length; i++) {
					Level2Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level3Objects.Length; i++) {
					Level3Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level5Objects.Length; i++) {
					Level5Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level6Objects.Length; i++) {
					Level6Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level7Objects.Length; i++) {
					Level7Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level8Objects.Length; i++) {
					Level8Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level9Objects.Length; i++) {
					Level9Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level10Objects.Length; i++) {
					Level10Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level4Objects.Length; i++) {
					Level4Objects [i].SetActive (true);
				}
				loadingtruck =true;
			}


			if (Level == 3) {

				for (int i = 0; i < Level2Objects.Length; i++) {
					Level2Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level4Objects.Length; i++) {
					Level4Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level5Objects.Length; i++) {
					Level5Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level6Objects.Length; i++) {
					Level6Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level7Objects.Length; i++) {
					Level7Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level8Objects.Length; i++) {
					Level8Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level9Objects.Length; i++) {
					Level9Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level10Objects.Length; i++) {
					Level10Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level3Objects.Length; i++) {
					Level3Objects [i].SetActive (true);
				}
				fillinghole=true;
			}
			if (Level == 2) {

				for (int i = 0; i < Level3Objects.Length; i++) {
					Level3Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level4Objects.Length; i++) {
					Level4Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level5Objects.Length; i++) {
					Level5Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level6Objects.Length; i++) {
					Level6Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level7Objects.Length; i++) {
					Level7Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level8Objects.Length; i++) {
					Level8Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level9Objects.Length; i++) {
					Level9Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level10Objects.Length; i++) {
					Level10Objects [i].SetActive (false);
				}
				for (int i = 0; i < Level2Objects.Length; i++) {
					Level2Objects [i].SetActive (true);
				}
				fillinghole=true;
			}

		}

		
		// isGamePlay starts false in both branches, so every scene opens behind an intro overlay
		// and play begins only on a tap.
		if (Application.loadedLevel != 2) {
			isGamePlay = false;
			isObjective = true;
		} else {
			isGamePlay = false;
			isLevel1 = true;
		}

		// Outside scene 2 an object named "HydraulicExcavatorPrefab" must exist, because
		// GetComponentInChildren is called on the result of Find.
		if (!isLevel1) {
			again = GameObject.Find ("HydraulicExcavatorPrefab").GetComponentInChildren<BucketPickerScript> ();
			if (again != null) {
				again.doneOnce = false;
			}
		}
		LevelClear = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
          
        // In scene 2 the button sets can appear after Start, so they are polled each frame until
        // found; here Pause is taken from the truck set only.
        if (Application.loadedLevel == 2 && ButtonsTruck == null)
        {
            ButtonsTruck = GameObject.Find("ButtonsTruck(Clone)");
            if (ButtonsTruck != null)
                Pause = ButtonsTruck.transform.FindChild("Pause").GetComponent<GUITexture>();
        }
        if (Application.loadedLevel == 2 && ButtonsExc == null)
        {
            ButtonsExc = GameObject.Find("ButtonsExc(Clone)");
        }

		if (isLevel1) {
			isGamePlay = false;
		}

		// Converting the trigger here makes the level-clear panel appear on the same frame's OnGUI
		// pass.
		if (LevelClear) {
			isGamePlay=false;
			isLevelClear=true;
			LevelClear=false;
		}

       

		// While playing, the hidden button sets are restored once, and time scale and volume are
		// forced back to 1 every frame.
		if (isGamePlay) 
        {

            if (ExcOn)
            {
                ButtonsExc.SetActive(true);
                ExcOn = false;
            }
            if (TruckOn)
            {
                ButtonsTruck.SetActive(true);
                TruckOn = false;
            }
            
            Time.timeScale = 1.0f;
            AudioListener.volume = 1.0f;
		}

        // These checks run before the overlay checks below, so a flag raised this frame hides the
        // buttons one frame later. For example, if isPause turns true, the pause block clears
        // isGamePlay, and the next Update hides the visible sets and records them in TruckOn or
        // ExcOn. This block mutes audio but does not touch time scale; only the pause, game-over,
        // level-clear and instruction screens freeze it.
        if (!isGamePlay)
        {
            if ((ButtonsTruck != null) && ButtonsTruck.activeInHierarchy)
            {
                TruckOn = true;
                ButtonsTruck.SetActive(false);
            }
            if ((ButtonsExc != null) && ButtonsExc.activeInHierarchy)
            {
                ExcOn = true;
                ButtonsExc.SetActive(false);
            }
            AudioListener.volume = 0.0f;
        }

		if (isObjective) {
			isGamePlay= false;
		}
		// Writes "GameOver" = 1 once per scene load, because isDeathAds is never reset in this
		// class.
		if (isGameOver) {
			isGamePlay=false;
            if (!isDeathAds)
            {
                Debug.Log("Death Ads");
                PlayerPrefs.SetInt("GameOver", 1);
                isDeathAds = true;
            }
           
		}

		if (isLevelClear) {
			isGamePlay=false;
            if (!isLevelClearAds)
            {
                Debug.Log("Clear Ads");
                PlayerPrefs.SetInt("LevelClear", 1);
                isLevelClearAds = true;
            }
		}
		// Writes "Pause" = 1 once per pause. Resume clears isPauseAds, so the next pause writes
		// the marker again.
		if (isPause) {
			isGamePlay=false;
            if (!isPauseAds)
            {
                Debug.Log("Pause Ads");
                PlayerPrefs.SetInt("Pause", 1);
                isPauseAds = true;
            }
		}

		// Escape opens the pause panel from any state, including the intro screens.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			isGamePlay=false;
			isPause=true;
		}

	}	
	/// <summary>
	/// Switches the level-10 layout to its second stage by hiding entries 0, 5, 6 and 7 and showing
	/// 1 to 4. Level10bObjects needs at least eight entries.
	/// </summary>
	public void Level10b(){
		Level10bObjects [0].SetActive (false);
		Level10bObjects [1].SetActive (true);
		Level10bObjects [2].SetActive (true);
		Level10bObjects [3].SetActive (true);
		Level10bObjects [4].SetActive (true);
		Level10bObjects [5].SetActive (false);
		Level10bObjects [6].SetActive (false);
		Level10bObjects [7].SetActive (false);
	}

	/// <summary>
	/// Runs several times per frame (layout and repaint passes), so every branch below redraws its
	/// screen and checks input on each pass.
	/// </summary>
	void OnGUI(){
		// While the dialog is up it clears pause, game over and level clear so their panels do not
		// draw beneath it. Either button then loads scene 1. Setting "RateUs" to 1 stops the
		// dialog and the exit buttons' detour for good.
		if (PlayerPrefs.GetInt ("RateUs") == 0 &&dialogue) {
			isPause = false;
			isGameOver = false;
			isLevelClear = false;
			GUI.DrawTexture (new Rect (Screen.width * (0.3f), Screen.height * (0.25f), Screen.width * (0.45f), Screen.height * (0.45f)), rateUsDialogue);
			if (GUI.Button (new Rect (Screen.width * (0.35f), Screen.height * (0.4f), Screen.width * (0.15f), Screen.height * (0.15f)), string.Empty, skin.customStyles [29])) 
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.sandexcavator");
				dialogue=false;
				Application.LoadLevel(1);
			}
			if(showTick)
			{
				GUI.Button (new Rect (Screen.width * (0.52f), Screen.height * (0.4f), Screen.width * (0.2f), Screen.height * (0.15f)), string.Empty, skin.customStyles [31]);
			 
			}
			else if (GUI.Button (new Rect (Screen.width * (0.52f), Screen.height * (0.4f), Screen.width * (0.2f), Screen.height * (0.15f)), string.Empty, skin.customStyles [30])) 
			{
				Debug.Log("HEre");
				PlayerPrefs.SetInt("RateUs",1);
				
				// Drawn only during the pass in which the click is handled, and its return value
				// is ignored. The lasting tick comes from showTick on later passes.
				GUI.Button (new Rect (Screen.width * (0.65f), Screen.height * (0.4f), Screen.width * (0.2f), Screen.height * (0.15f)), string.Empty, skin.customStyles [31]);
				Application.LoadLevel(1);
                showTick = true;
				
			}
		}
		// Font sizes scale with screen height: on a 1080-pixel-tall screen the title and objective
		// lines use 108 px and the prompt 72 px. Because customStyles[6] is shared, each size is
		// set just before it is used.
		if (isObjective) 
		{
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height),buttonsTexture);
			string Inst1 ="Fill the Hole with Sand";
			string Inst2 ="Load the Sand into Truck";
			string Inst3 ="Fill the Hole from the";
			string Inst4 ="Sand loaded in the Truck";
			skin.customStyles [6].fontSize =Screen.height/10;
			string Inst0 ="Sand Excavator Operation";
			GUI.Label (new Rect ((Screen.width*0.25f), (Screen.height * 0.18f), 0, 0), Inst0, skin.customStyles [6]);
			skin.customStyles [6].fontSize =Screen.height/10;
			
			if(fillinghole)
			{
				GUI.Label (new Rect ((Screen.width * 0.28f), (Screen.height * 0.35f), 0, 0), Inst1, skin.customStyles [6]);
			}
			if(loadingtruck)
			{
				GUI.Label (new Rect ((Screen.width * 0.28f), (Screen.height * 0.35f), 0, 0), Inst2, skin.customStyles [6]);
			}
			if(fillingtruckhole)
			{
				GUI.Label (new Rect ((Screen.width * 0.31f), (Screen.height * 0.35f), 0, 0), Inst3, skin.customStyles [6]);
				GUI.Label (new Rect ((Screen.width * 0.28f), (Screen.height * 0.45f), 0, 0), Inst4, skin.customStyles [6]);
			}
			// Level 10 stacks three lines, at 35%, 45% and 55% of the screen height.
			if(level10)
			{
				GUI.Label (new Rect ((Screen.width * 0.28f), (Screen.height * 0.35f), 0, 0), Inst2, skin.customStyles [6]);
				GUI.Label (new Rect ((Screen.width * 0.31f), (Screen.height * 0.45f), 0, 0), Inst3, skin.customStyles [6]);
				GUI.Label (new Rect ((Screen.width * 0.28f), (Screen.height * 0.55f), 0, 0), Inst4, skin.customStyles [6]);
			}
			skin.customStyles [6].fontSize =Screen.height/15;
			GUI.Label (new Rect ((Screen.width * 0.35f), (Screen.height * 0.8f), 0, 0), "Tap to Start Playing", skin.customStyles [6]);

			// Input.anyKey stays true while a key or mouse button is held, so a touch carried over
			// from the previous screen can dismiss this one straight away.
			if(Input.anyKey)
			{
				isObjective = false;
				isGamePlay = true;
			}		
		}
		// Raised from outside this class. It freezes time here, not in Update, and restores time
		// scale 1 itself on dismissal because gameplay resumes before Update runs again.
		if (isInstruction) 
		{
			isGamePlay = false;
			Time.timeScale = 0.0f;
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height),buttonsTexture);
			string Inst1 ="Click the Lock button";
			string Inst2 ="and drive the truck here.";
			string Inst3 ="to activate Excavator Controls";
			string Inst4 ="Click the Truck button";
			skin.customStyles [6].fontSize =Screen.height/10;
			string Inst0 ="Sand Excavator Operation";
			GUI.Label (new Rect ((Screen.width*0.2f), (Screen.height * 0.18f), 0, 0), Inst0, skin.customStyles [6]);
			skin.customStyles [6].fontSize =Screen.height/10;
			
			if(fillinghole)
			{
				GUI.Label (new Rect ((Screen.width * 0.25f), (Screen.height * 0.35f), 0, 0), Inst1, skin.customStyles [6]);
				GUI.Label (new Rect ((Screen.width * 0.15f), (Screen.height * 0.45f), 0, 0), Inst3, skin.customStyles [6]);
			}
			if(loadingtruck)
			{
				GUI.Label (new Rect ((Screen.width * 0.25f), (Screen.height * 0.35f), 0, 0), Inst4, skin.customStyles [6]);
				GUI.Label (new Rect ((Screen.width * 0.15f), (Screen.height * 0.45f), 0, 0), Inst2, skin.customStyles [6]);
			}
			skin.customStyles [6].fontSize =Screen.height/15;
			GUI.Label (new Rect ((Screen.width * 0.35f), (Screen.height * 0.8f), 0, 0), "Tap to Continue", skin.customStyles [6]);			
			// Input.anyKeyDown is true only on the frame of a press, so this screen needs a fresh
			// tap.
			if(Input.anyKeyDown)
			{
				isInstruction = false;
				isGamePlay = true;
				Time.timeScale=1.0f;
			}		
		}
		// The pause, game-over and level-clear branches hang off this if as else-ifs, so the
		// level-1 intro takes priority over them.
		if (isLevel1) 
		{
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height),buttonsTexture);
			string Inst1 ="Drive the Truck to the Loading Point";
			string Inst2 ="Load the Excavator into Truck";
			string Inst3 ="Drive the Truck to the Construction Site";
			skin.customStyles [6].fontSize =Screen.height/10;
			string Inst0 ="Sand Excavator Operation";
			GUI.Label (new Rect ((Screen.width*0.25f), (Screen.height * 0.14f), 0, 0), Inst0, skin.customStyles [6]);
			skin.customStyles [6].fontSize =Screen.height/12;
			GUI.Label (new Rect ((Screen.width*0.15f), (Screen.height * 0.3f), 0, 0), Inst1, skin.customStyles [6]);
			GUI.Label (new Rect ((Screen.width*0.18f), (Screen.height * 0.45f), 0, 0), Inst2, skin.customStyles [6]);
			GUI.Label (new Rect ((Screen.width*0.1f), (Screen.height * 0.6f), 0, 0), Inst3, skin.customStyles [6]);
			skin.customStyles [6].fontSize =Screen.height/15;
			GUI.Label (new Rect ((Screen.width * 0.35f), (Screen.height * 0.8f), 0, 0), "Tap to Start Playing", skin.customStyles [6]);
			
			if(Input.anyKey)
			{
				isLevel1 = false;
				isGamePlay = true;
			}		
		}
                
		else if (isPause) 
		{
			// The header button uses style 21 and does nothing. The three buttons below are
			// Resume, Restart and Exit.
			Time.timeScale=0.0f;
			GUI.DrawTexture (new Rect ((Screen.width/7.5f), (Screen.height/4.3f), (Screen.width/1.3f), (Screen.height/2.3f)), buttonsTexture);
			//Pause And GameOver
			if (GUI.Button (new Rect ((Screen.width * 0.4f), (Screen.height * 0.05f), (Screen.width * 0.2f), (Screen.height * 0.12f)), string.Empty, skin.customStyles [21])) 
			{
			}

			if (GUI.Button (new Rect ((Screen.width * 0.2f), (Screen.height * 0.37f), (Screen.width * 0.2f), (Screen.height * 0.12f)),string.Empty,skin.customStyles[24]))
			{
				Time.timeScale=1.0f;
				isPause = false;
				isGamePlay=true;
                isPauseAds = false;
			}
			if (GUI.Button (new Rect ((Screen.width * 0.42f), (Screen.height * 0.37f), (Screen.width * 0.2f), (Screen.height * 0.12f)),string.Empty,skin.customStyles[18]))
			{
				isPause=false;
				isGamePlay=false;
				// Reloading the current scene re-runs Start, which resets every flag and rereads
				// the level.
				Application.LoadLevel (Application.loadedLevel);
			}
			// With "RateUs" still 0, Exit only raises dialogue. On the next pass the dialog clears
			// isPause and takes over, and scene 1 is loaded from there.
			if (GUI.Button (new Rect ((Screen.width * 0.64f), (Screen.height * 0.37f), (Screen.width * 0.2f), (Screen.height * 0.12f)),string.Empty,skin.customStyles[20]))
			{
				isPause=false;
				isGamePlay=false;
				if(PlayerPrefs.GetInt("RateUs")==0)
				{
					dialogue=true;
				}
				else
				{
				Application.LoadLevel (1);
				}
			}
		} 
		else if (isGameOver) 
		{
			// Narrower panel with Restart and Exit only, shifted right to stay centred.
			Time.timeScale=0.0f;
			GUI.DrawTexture (new Rect ((Screen.width/3.8f), (Screen.height/4.3f), (Screen.width/2), (Screen.height/2.3f)), buttonsTexture);
			//Pause And GameOver
			if (GUI.Button (new Rect ((Screen.width * 0.4f), (Screen.height * 0.05f), (Screen.width * 0.2f), (Screen.height * 0.12f)), string.Empty, skin.customStyles [23])) 
			{
			}
		
			
            if (GUI.Button(new Rect((Screen.width * 0.29f), (Screen.height * 0.37f), (Screen.width * 0.2f), (Screen.height * 0.12f)), string.Empty, skin.customStyles[18]))
			{
				isPause=false;
				isGamePlay=false;
				Application.LoadLevel (Application.loadedLevel);
			}
			if (GUI.Button (new Rect ((Screen.width * 0.52f), (Screen.height * 0.37f), (Screen.width * 0.2f), (Screen.height * 0.12f)),string.Empty,skin.customStyles[20]))
			{
				isPause=false;
				isGamePlay=false;
				if(PlayerPrefs.GetInt("RateUs")==0)
				{
					dialogue=true;
				}
				else
				{
				Application.LoadLevel (1);
				}
			}
		}
		else if (isLevelClear)
		{
			// This branch runs on every GUI pass while the panel is shown. The unlock writes only
			// raise the stored value, so repeats after the first pass change nothing.
			Time.timeScale=0.0f;
			// Unlock rule for scene 3: levels below 6 unlock their own number and levels from 6 up
			// unlock the next, e.g. clearing 7 stores 8. The stored value is only raised. Clearing
			// in any other scene raises it to 6.
			if(Application.loadedLevel==3)
			{
				if(Level<6 && PlayerPrefs.GetInt("LevelsUnlocked")<Level)
				      PlayerPrefs.SetInt("LevelsUnlocked",Level);
				if(Level>5 && PlayerPrefs.GetInt("LevelsUnlocked")<Level+1)
					PlayerPrefs.SetInt("LevelsUnlocked",Level+1);
			}
			else if(PlayerPrefs.GetInt("LevelsUnlocked")<6)
			{
				PlayerPrefs.SetInt("LevelsUnlocked",6);
			}
			GUI.DrawTexture (new Rect ((Screen.width/7.5f), (Screen.height/4.3f), (Screen.width/1.3f), (Screen.height/2.3f)), buttonsTexture);
			//LevelClear
			if(GUI.Button (new Rect ((Screen.width * 0.4f), (Screen.height * 0.05f), (Screen.width * 0.2f), (Screen.height * 0.12f)), string.Empty, skin.customStyles [22])) 
			{
			}
			// In scene 2 the next button jumps to level 6 in scene 3.
			if(Application.loadedLevel==2)
			{
				if(GUI.Button (new Rect ((Screen.width * 0.2f), (Screen.height * 0.37f), (Screen.width * 0.2f), (Screen.height * 0.12f)),string.Empty,skin.customStyles[19]))
				{
					isPause=false;
					isLevelClear=false;
					PlayerPrefs.SetInt("CurrentLevel",6);
					Application.LoadLevel(3);
				}
			}

			else if(Application.loadedLevel==3 && Level!=10)
			{
				// Clearing level 5 sends the player to scene 2, the one that shows the level-1
				// intro, without changing "CurrentLevel".
				if(Level==5)
				{
					if(GUI.Button (new Rect ((Screen.width * 0.2f), (Screen.height * 0.37f), (Screen.width * 0.2f), (Screen.height * 0.12f)),string.Empty,skin.customStyles[19]))
					{
						isPause=false;
						isLevelClear=false;
                  
						Application.LoadLevel(2);
					}
				}
				else if(GUI.Button (new Rect ((Screen.width * 0.2f), (Screen.height * 0.37f), (Screen.width * 0.2f), (Screen.height * 0.12f)),string.Empty,skin.customStyles[19]))
				{
					isPause=false;
					isLevelClear=false;
					// The next level is computed from the stored key, not the Level field. For
					// example, a stored 7 becomes 8 and scene 3 reloads with the level-8 group.
					// Level 10 gets no next button.
					PlayerPrefs.SetInt("CurrentLevel",(PlayerPrefs.GetInt("CurrentLevel")+1));
					Application.LoadLevel(3);
				}
				
			}
			// Restart reloads without clearing flags, because Start resets them in the reloaded
			// scene.
			if (GUI.Button (new Rect ((Screen.width * 0.42f), (Screen.height * 0.37f), (Screen.width * 0.2f), (Screen.height * 0.12f)),string.Empty,skin.customStyles[18]))
			{
				Application.LoadLevel (Application.loadedLevel);
			}
			// Exit leaves isLevelClear set. The rate dialog clears it on its first pass, or scene
			// 1 loads directly when "RateUs" is 1.
			if (GUI.Button (new Rect ((Screen.width * 0.64f), (Screen.height * 0.37f), (Screen.width * 0.2f), (Screen.height * 0.12f)),string.Empty,skin.customStyles[20]))
			{
				isPause=false;
				if(PlayerPrefs.GetInt("RateUs")==0)
				{
					dialogue=true;
				}
				else
				{
				Application.LoadLevel (1);
				}
			}
			
		}

	}	
}
