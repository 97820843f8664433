using UnityEngine;

public class sticknorm : MonoBehaviour {

	public normalizer pad;
	Rect t;
	GUITexture te;
	// Use this for initialization
	void Awake () {
	
	}

	void Start () {



		te = gameObject.GetComponent<GUITexture>();


		// The pad's rect is filled in its Awake, which runs before any Start.
		// The stick is inset 3% of screen width from both edges; at 1000 px, (30, 30).
		float x1=0.06f*Screen.width;
		t.width = pad.t.width;			// Change Width, Height
		t.height = pad.t.height;
		t.x = x1/2;		// Change x,y Coordinates
		t.y = (x1/2);
		te.pixelInset=t;

	}
	// Update is called once per frame
	void Update () {
	
	}
}
