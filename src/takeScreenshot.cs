/*
 * P toggles pause via the time scale; holding F saves a numbered screenshot every frame from a
 * stored counter.
 */
using UnityEngine;

public class takeScreenshot : MonoBehaviour {

	int i;
	bool pause;


	// Use this for initialization
	void Start () {

		pause = false;


		// An unset or zero counter starts at 8.
		if (PlayerPrefs.GetInt("Screen") == 0)
		{
			PlayerPrefs.SetInt("Screen",8);

		}
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.P))
		{

			if(!pause)
			{
				pause = true;
				Time.timeScale = 0;
			}
			else
			{
				pause = false;
				Time.timeScale = 1;

			}
			
		}

			if(Input.GetKey(KeyCode.F))
			{
			PlayerPrefs.SetInt("isPause",1);
			// The 2 doubles the saved image's resolution.
			Application.CaptureScreenshot("Screenshot"+PlayerPrefs.GetInt("Screen")+".png", 2);
				print("Screen = "+PlayerPrefs.GetInt("Screen"));
				PlayerPrefs.SetInt("Screen",PlayerPrefs.GetInt("Screen")+1);
			PlayerPrefs.SetInt("isPause",0);
			}
		
	}
}
