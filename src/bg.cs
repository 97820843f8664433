using UnityEngine;

public class bg : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Scales the quad to one unit per screen pixel, e.g. 1920 by 1080.
		gameObject.transform.localScale = new Vector3(Screen.width,Screen.height,1);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
