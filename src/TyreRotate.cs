using UnityEngine;

public class TyreRotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	
	
	void Update () {

		// Spins 500 degrees per second about local x, independent of frame rate.
		transform.Rotate(500 * Time.deltaTime, 0, 0);

	}
}
