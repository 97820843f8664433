/*
 * Cycles through the first three cameras in cameraArray, turning the current one off and the next
 * one on. The C key in Update and the public SwitchCamera both advance the shared cameraIndex, so
 * they stay in step; Start begins the cycle at camera 0.
 */
using UnityEngine;

public class CameraChangeScript : MonoBehaviour {

	public Camera[] cameraArray;
	/// <summary>
	/// Index of the camera currently shown, kept between 0 and 2.
	/// </summary>
	private int cameraIndex;

	private GameObject[] snowEffect = new GameObject[3];

	// Use this for initialization
	void Start () {
		cameraIndex = 0;

		// For a root named TipperDumpTruckPrefab the other cameras keep their scene state; camera
		// 0 is turned on either way.
		if (transform.root.gameObject.name != "TipperDumpTruckPrefab")
		{
			for (int i = 0; i < cameraArray.Length; i++)
			{
				cameraArray[i].gameObject.SetActive(false);
				cameraArray[i].enabled = false;
			}
		}
		
		cameraArray[0].gameObject.SetActive (true);
		cameraArray[0].enabled = true;

	}

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.C)){
			// Wraps after index 2, so presses go 0, 1, 2, 0; cameraArray needs at least three
			// entries.
			if(cameraIndex >= 2){
				
				cameraIndex = 0;
				cameraArray[2].enabled = false;
				cameraArray[2].gameObject.SetActive(false);
				cameraArray[cameraIndex].enabled = true;
				cameraArray[cameraIndex].gameObject.SetActive(true);
				
			}else{
				cameraIndex ++;
				cameraArray[cameraIndex - 1].enabled = false;
				cameraArray[cameraIndex - 1].gameObject.SetActive(false);
				cameraArray[cameraIndex].enabled = true;
				cameraArray[cameraIndex].gameObject.SetActive(true);
			}
		}
	}

	void OnGUI(){

	}

	/// <summary>
	/// Performs the same step as the C key for calls from other code.
	/// </summary>
	public void SwitchCamera(){
		if(cameraIndex >= 2){
			
			cameraIndex = 0;
			cameraArray[2].enabled = false;
			cameraArray[2].gameObject.SetActive(false);
			cameraArray[cameraIndex].enabled = true;
			cameraArray[cameraIndex].gameObject.SetActive(true);
			
		}else{
			cameraIndex ++;
			cameraArray[cameraIndex - 1].enabled = false;
			cameraArray[cameraIndex - 1].gameObject.SetActive(false);
			cameraArray[cameraIndex].enabled = true;
			cameraArray[cameraIndex].gameObject.SetActive(true);
		}
	}
}
