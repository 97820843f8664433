/*
 * Spins the object about Z while it bobs between heights 303.5 and 305.
 */
using UnityEngine;

public class arrowScript : MonoBehaviour {

	private float y;
	public bool up=true;
	// Use this for initialization
	void Start () {

		y = transform.position.y;
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {

		transform.Rotate(0,0,Time.deltaTime*50);
		if (up) {

			y+=Time.deltaTime*2;
			
				
		} else {
			y-=Time.deltaTime*2;
			
		}

		// Bounds test the height before this step's y is applied, so one step may overshoot.
		if (transform.position.y>=305) {

			up=false;
		}

		else if(transform.position.y<=303.5)
		{
			up=true;
		}
		transform.position = new Vector3(transform.position.x, y, transform.position.z);
		
	
	}

}
