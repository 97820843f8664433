using UnityEngine;

public class sticknorm : MonoBehaviour {

	public normalizer pad;
	Rect inset;
	GUITexture stickTexture;
	// Use this for initialization
	void Awake () {
	
	}

	void Start () {



		stickTexture = gameObject.GetComponent<GUITexture>();


		// The pad's rect is filled in its Awake, which runs before any Start.
		// The stick is inset 3% of screen width from both edges; at 1000 px, (30, 30).
		float x1=0.06f*Screen.width;
		inset.width = pad.t.width;			// Change Width, Height
		inset.height = pad.t.height;
		inset.x = x1/2;		// Change x,y Coordinates
		inset.y = (x1/2);
		stickTexture.pixelInset=inset;

	}
	// Update is called once per frame
	void Update () {
	
	}
}
