using UnityEngine;

public class splash : MonoBehaviour {
	public Texture splashImage;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void LoadScene()
	{
		// Advances to the scene after this one in the build order.
		Application.LoadLevel( Application.loadedLevel + 1 );
	}
}
