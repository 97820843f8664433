using UnityEngine;

public class instruction : MonoBehaviour {

	bool once;
	public GameManager gamemanager;

	// Use this for initialization
	void Start () {

		once=false;

}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter (Collider obj)
	{
		// Only the first entry by an Excavator sets isInstruction; later ones do nothing.
		if (obj.gameObject.tag == "Excavator" && !once) {

			gamemanager.isInstruction = true;
			once = true;


		}

	}


}
