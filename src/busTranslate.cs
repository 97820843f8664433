/*
 * Moves the object forward 5 units per second with its tyres enabled; after 70 seconds it stops
 * and disables them.
 */
using UnityEngine;

public class busTranslate : MonoBehaviour {
	float time;

	public TyreRotate Tyre1;
	public TyreRotate Tyre2;
	public TyreRotate Tyre3;
	public TyreRotate Tyre4;

	// Use this for initialization
	void Start () {

		time = 0;
		Tyre1.enabled = true;
		Tyre2.enabled = true;
		Tyre3.enabled = true;
		Tyre4.enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
	
		// time only grows, so the stop is permanent.
		time+=Time.deltaTime;
		if (time <= 70f)
		{
			transform.Translate(0,0,5*Time.deltaTime);
		}
		else
		{
			Tyre1.enabled = false;
			Tyre2.enabled = false;
			Tyre3.enabled = false;
			Tyre4.enabled = false;
		}
	}
}
