using UnityEngine;

public class SetFPS : MonoBehaviour {


	// Use this for initialization
	void Start () {
		// This is a cap, not a guarantee.
		Application.targetFrameRate = 60;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
