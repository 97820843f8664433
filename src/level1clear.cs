using UnityEngine;

public class level1clear : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		Debug.Log("Exc Here");
		// A collider tagged Clear stores isCleared as 1 in PlayerPrefs, which persists between
		// sessions.
		if(other.gameObject.tag=="Clear")
		{
			Debug.Log("Finish");
			PlayerPrefs.SetInt("isCleared", 1);

		}
	}

}
