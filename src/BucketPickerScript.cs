using UnityEngine;

/// <summary>
/// Puts sand into the bucket: while the bucket is inside a sand pile's trigger and the operator
/// has curled it shut, its load (the ExcSand object) is shown and SnowinBucket is set to 1.
/// DipperTruckSnowCatch hides the load again after a dump.
/// </summary>
public class BucketPickerScript : MonoBehaviour {

	public ExcavatorOperationScript scoopScript;
	public GameObject bucketSand;
	public bool doneOnce;
	bool inSand;

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Sand")
			inSand = true;
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Sand")
			inSand = false;
	}

	void Update () {
		// No new load while one is carried, or once the last hole fill has been made.
		if (inSand && scoopScript.ScoopUp && !doneOnce && !bucketSand.activeSelf)
		{
			bucketSand.SetActive(true);
			PlayerPrefs.SetInt("SnowinBucket", 1);
		}
	}
}
