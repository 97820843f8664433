/*
 * In Awake, sets a GUITexture pad to a square a quarter of screen width, placed lower left or
 * right by tag.
 */
using UnityEngine;

public class normalizer : MonoBehaviour {
	
	public Rect t;
	GUITexture padTexture;
	// Use this for initialization
	void Awake () {
		
		padTexture = gameObject.GetComponent<GUITexture>();
		if (gameObject.tag == "Left") {
			// At 1000 px: a 250 px square at (100, about 45); Right uses x 700.
			float left = 0.25f*Screen.width;
			t.width = 0.25f*Screen.width;
			t.height = 0.25f*Screen.width;
			t.x = left/2.5f;
			t.y = (left/5.5f);
			padTexture.pixelInset=t;
		}
		
		if (gameObject.tag == "Right") {
			float right = 0.25f*Screen.width;
			t.width = 0.25f*Screen.width;
			t.height = 0.25f*Screen.width;
			t.x = (right*7)/2.5f;
			t.y = (right/5.5f);
			padTexture.pixelInset=t;
		}
	}
	
	void Start () {
		
	}
	
	
	// Update is called once per frame
	void Update () {
		
	}
}
