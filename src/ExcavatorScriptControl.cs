/*
 * Toggles one vehicle between driving and excavator modes by enabling one of its two control
 * scripts and disabling the other. Each switch also changes which SoundManager sound group is
 * enabled and shows the joysticks only for the excavator. It flips a set of named GUITexture
 * buttons on ButtonsExc(Clone) and freezes the rigidbody while digging. Switches come from the B
 * and N keys here, or from the Lockoff button in ExcavatorOperationScript.
 */
using UnityEngine;

/// <summary>
/// The script is responsible for switching between the Car and the Excavator.
/// Enabling and disabling respective scripts so that the camera's of the respective
/// prefabs can be used correctly.
/// </summary>
public class ExcavatorScriptControl : MonoBehaviour
{

    public GameObject Joysticks; //Reference to the on screen joystick controls
    private CanControlScript DrivingControls; //Reference to the Car Control Script
    private ExcavatorOperationScript ExcavatorControls; //Reference to the Excavator Control Script
    GameObject Buttons;
    public AudioSource[] ExcavatorSounds;
    public AudioSource[] EngSounds;

    void Start()
    {
        // Both references are cached once, and both switch methods depend on them, so neither
        // should run before Start.
        DrivingControls = gameObject.GetComponentInChildren<CanControlScript>();
        ExcavatorControls = gameObject.GetComponentInChildren<ExcavatorOperationScript>();
    }

    void Update()
    {
        // GetKeyDown fires once per press, so holding a key does not repeat the switch.
        if (Input.GetKeyDown(KeyCode.B))
        {
            SwitchToExcavator();
        }
        if (Input.GetKeyDown(KeyCode.N))
        {
            SwitchToDriving();
        }
    }

    public void SwitchToExcavator() //enable the excavator controls script
    {
        // Both sound groups are looked up again by path on each switch, then vehicle sources are
        // disabled and excavator sources enabled.
        ExcavatorSounds = GameObject.Find("SoundManager/ExcavatorSounds").GetComponentsInChildren<AudioSource>();
        AudioSource[] DSounds = GameObject.Find("SoundManager/VehicleSounds").GetComponentsInChildren<AudioSource>();
        foreach (AudioSource src in DSounds)
        {
            src.enabled = false;
        }
        foreach (AudioSource src in ExcavatorSounds)
        {
            src.enabled = true;
        }

        Joysticks.gameObject.SetActive(true);

        // Buttons are found by exact child name. Of these ten, only Lockoff stays visible in
        // excavator mode, because it is the button ExcavatorOperationScript hit-tests to switch
        // back.
        Buttons = GameObject.Find("ButtonsExc(Clone)");
        Buttons.transform.FindChild("Acc").GetComponent<GUITexture>().enabled = false;
        Buttons.transform.FindChild("AccTouched").GetComponent<GUITexture>().enabled = false;
        Buttons.transform.FindChild("Brake").GetComponent<GUITexture>().enabled = false;
        Buttons.transform.FindChild("CarON").GetComponent<GUITexture>().enabled = false;
        Buttons.transform.FindChild("Gear").GetComponent<GUITexture>().enabled = false;
        Buttons.transform.FindChild("BrakeTouched").GetComponent<GUITexture>().enabled = false;
        Buttons.transform.FindChild("Horn").GetComponent<GUITexture>().enabled = false;
        Buttons.transform.FindChild("Lock").GetComponent<GUITexture>().enabled = false;
        Buttons.transform.FindChild("Lockoff").GetComponent<GUITexture>().enabled = true;
        Buttons.transform.FindChild("Truck").GetComponent<GUITexture>().enabled = false;

        DrivingControls.enabled = false;
        ExcavatorControls.enabled = true;
        // Freezing all constraints holds the vehicle in place while the arm moves;
        // ExcavatorOperationScript.Start sets the same freeze.
        gameObject.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
    }

    public void SwitchToDriving()//enable the Driving controls script
    {
        ExcavatorSounds = GameObject.Find("SoundManager/ExcavatorSounds").GetComponentsInChildren<AudioSource>();
        AudioSource[] DSounds = GameObject.Find("SoundManager/VehicleSounds").GetComponentsInChildren<AudioSource>();
        foreach (AudioSource src in DSounds)
        {
            src.enabled = true;
        }
        foreach (AudioSource src in ExcavatorSounds)
        {
            src.enabled = false;
        }

        Joysticks.gameObject.SetActive(false);
        // Disabling the excavator script stops its Update, so its joystick and Lockoff handling
        // end as soon as driving begins.
        ExcavatorControls.enabled = false;

        Buttons = GameObject.Find("ButtonsExc(Clone)");
        Buttons.transform.FindChild("Acc").GetComponent<GUITexture>().enabled = true;
        Buttons.transform.FindChild("AccTouched").GetComponent<GUITexture>().enabled = true;
        Buttons.transform.FindChild("Brake").GetComponent<GUITexture>().enabled = true;
        Buttons.transform.FindChild("CarON").GetComponent<GUITexture>().enabled = true;
        Buttons.transform.FindChild("Gear").GetComponent<GUITexture>().enabled = true;
        Buttons.transform.FindChild("BrakeTouched").GetComponent<GUITexture>().enabled = true;
        Buttons.transform.FindChild("Horn").GetComponent<GUITexture>().enabled = true;
        Buttons.transform.FindChild("Lock").GetComponent<GUITexture>().enabled = true;
        // Every button is the reverse of the excavator setup: driving buttons shown and Lockoff
        // hidden.
        Buttons.transform.FindChild("Lockoff").GetComponent<GUITexture>().enabled = false;
        Buttons.transform.FindChild("Truck").GetComponent<GUITexture>().enabled = true;

        // Constraints are released before driving is enabled so the vehicle can move, then the
        // engine sound is resumed.
        gameObject.rigidbody.constraints = RigidbodyConstraints.None;
        DrivingControls.enabled = true;
        DrivingControls.ResumeEngineSound();
    }
}
