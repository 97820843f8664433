using UnityEngine;


public class ViewFPS : MonoBehaviour {
	
	private float timeA;
	int fps;
	int lastFPS;
	// Use this for initialization
	void Start () {
		
		timeA = Time.timeSinceLevelLoad;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Counts frames in windows of roughly one second. The display shows 0 until the first
		// window closes.
		if (Time.timeSinceLevelLoad - timeA <= 1) 
		{
			fps++;
		} 
		else 
		{
			// Adds one for the frame that closes the window.
			lastFPS = fps + 1;
			timeA = Time.timeSinceLevelLoad;
			fps = 0;
		}
		
	}
	
	
	void OnGUI(){
		GUI.Box (new Rect (Screen.width / 2 - 50, Screen.height - 40, 100, 30), "FPS = " + lastFPS);
	}
}
