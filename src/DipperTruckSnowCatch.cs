/*
 * Tracks how much dug material has been dropped into a hole or a truck, and advances a level when
 * three loads are placed. Trigger callbacks note when a collider tagged ExcSand enters, and
 * whether this object is tagged Hole or Truck. Update waits until that object is in range and the
 * excavator reports ScoopDown, then schedules a delivery 1.5 seconds later. The delivery reveals
 * the next of three prepared fill objects, unlocks the next Sand pickup and advances a counter.
 * Update then turns a counter value of 4 into level progress on GameManager.
 */
using UnityEngine;

public class DipperTruckSnowCatch : MonoBehaviour {

    public GameObject sandfill1;
    public GameObject sandfill2;
    public GameObject sandfill3;

    public GameObject truckSand1;
    public GameObject truckSand2;
    public GameObject truckSand3;
    /// <summary>
    /// Counts from 1: a value of n means the nth fill object is placed next, and 4 means all three
    /// are placed.
    /// </summary>
    public int fillcount = 1;
    public int truckcount = 1;
    public GameManager gamemanager;
    /// <summary>
    /// Latch that lets a dump fire only once per stay in the trigger; OnTriggerExit clears it.
    /// </summary>
    bool throwSnow;
    bool bucketInRange;
    GameObject snowObject;
    public ExcavatorOperationScript scoopScript;

    public BucketPickerScript bucketcheck;

    public bool fillingsand;
    public GameObject snowSlip;
    public GameObject[] sand;
    GameObject snowFallPrefab;
    GameObject snowobj;

    // Use this for initialization
    void Start () 
    {
        throwSnow = false;
        bucketInRange = false;

        // Only the object named Sand1 keeps its box collider; the delivery methods enable Sand2
        // and then Sand3 one load at a time.
        sand = GameObject.FindGameObjectsWithTag("Sand");
        for (int x = 0; x < sand.Length; x++)
        {
            if (sand[x].name != "Sand1")
                sand[x].GetComponent<BoxCollider>().enabled = false;
        }

    }

    // Update is called once per frame
    void Update ()
    {
        // Outside level 10, either counter reaching 4 clears the level, and both are reset to 1 so
        // this fires only once.
        if(gamemanager.Level != 10)
        {
            if (fillcount == 4 || truckcount == 4)
            {
                gamemanager.isLevelClear = true;
                fillcount = 1;
                truckcount = 1;
            }
        }
       
        // On level 10 a finished truck calls Level10b instead. Setting truckcount to 5 keeps the
        // == 4 test from matching again. fillcount is not reset here, so isLevelClear is set every
        // frame while it stays at 4.
        if(gamemanager.Level == 10)
        {
            if(truckcount == 4)
            {
                gamemanager.Level10b();
                truckcount = 5;
            }
            if(fillcount == 4)
            {
                gamemanager.isLevelClear = true;
            }
        }

        // Example: the bucket enters the truck trigger and the player tilts it fully open, so
        // ScoopDown becomes true. throwSnow latches, and truckSnowActive runs 1.5 s later.
        if (bucketInRange && scoopScript.ScoopDown && !throwSnow)
        {
            Debug.Log("in Hole");
            throwSnow = true;
            PlayerPrefs.SetInt("SnowinBucket", 0);
            snowSlip.SetActive(true);
            // Invoke finds the method by its name string, so renaming SandFillActive or
            // truckSnowActive breaks these calls without a compile error.
            if (fillingsand)
                Invoke("SandFillActive", 1.5f);
            if (!fillingsand)
                Invoke("truckSnowActive", 1.5f);
        }
	}

    void OnTriggerExit(Collider other)
    {
        // Any collider leaving, whatever its tag, resets both flags.
        bucketInRange = false;
        throwSnow = false;
    }

    void OnTriggerEnter(Collider other)
    {
        // This object's own tag selects the mode: Hole feeds the fill sequence and Truck feeds the
        // truck sequence. snowobj keeps the entering object so the delivery can hide it.
        if (this.gameObject.tag == "Hole")
        {
            Debug.Log("Hole");
            if (other.gameObject.tag == "ExcSand")
            {
                Debug.Log("Hole Range");
                bucketInRange = true;
                snowobj = other.gameObject;
                fillingsand = true;
            }
        }
        if (this.gameObject.tag == "Truck")
        {
            Debug.Log("Truck");
            if (other.gameObject.tag == "ExcSand")
            {
                Debug.Log("Dipper Range");
                bucketInRange = true;
                snowobj = other.gameObject;
                fillingsand = false;
            }
        }
    }

    /// <summary>
    /// Shows the truck load that matches truckcount and unlocks the next Sand collider, then hides
    /// the carried object and advances the count. At truckcount 3 no further Sand object is
    /// unlocked. Above 3 it only hides the object and counts.
    /// </summary>
    void truckSnowActive()
    {
        sand = GameObject.FindGameObjectsWithTag("Sand");

        if (truckcount == 1)
        {
            truckSand1.SetActive(true);
            // Detaching the load stops it from following its parent's transform.
            truckSand1.transform.parent = null;
            for (int x = 0; x < sand.Length; x++)
            {
                if (sand[x].name == "Sand2")
                    sand[x].GetComponent<BoxCollider>().enabled = true;
            }
        }
        if (truckcount == 2)
        {
            truckSand2.SetActive(true);
            truckSand2.transform.parent = null;
            for (int x = 0; x < sand.Length; x++)
            {
                if (sand[x].name == "Sand3")
                    sand[x].GetComponent<BoxCollider>().enabled = true;
            }
        }
        if (truckcount == 3)
        {
            truckSand3.SetActive(true);
            truckSand3.transform.parent = null;
        }
        
        snowSlip.SetActive(false);
        snowobj.SetActive(false);

        truckcount++;
    }

    /// <summary>
    /// Mirrors truckSnowActive for the hole. The third fill also sets doneOnce on the
    /// BucketPickerScript.
    /// </summary>
    void SandFillActive()
    {
        sand = GameObject.FindGameObjectsWithTag("Sand");

        if (fillcount == 1)
        {
            sandfill1.SetActive(true);
            sandfill1.transform.parent = null;
            for (int x = 0; x < sand.Length; x++)
            {
                if (sand[x].name == "Sand2")
                    sand[x].GetComponent<BoxCollider>().enabled = true;
            }
        }
        if (fillcount == 2)
        {
            sandfill2.SetActive(true);
            sandfill2.transform.parent = null;
            for (int x = 0; x < sand.Length; x++)
            {
                if (sand[x].name == "Sand3")
                    sand[x].GetComponent<BoxCollider>().enabled = true;
            }
        }
        if (fillcount == 3)
        {
            sandfill3.SetActive(true);
            sandfill3.transform.parent = null;
            bucketcheck.doneOnce = true;
        }

        snowSlip.SetActive(false);
        snowobj.SetActive(false);

        fillcount++;
    }
}
