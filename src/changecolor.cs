using UnityEngine;

public class changecolor : MonoBehaviour {

	public Renderer rend;
	public Color colorStart;
	public Color colorEnd;
	public float duration=2.0F;


	// Use this for initialization
	void Start () {

		rend = GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {

		// With duration 2 the factor runs from 0 to 1 and back, one second each way.
		float lerp = Mathf.PingPong(Time.time, duration / 2) / (duration / 2);
		rend.material.color = Color.Lerp(colorStart, colorEnd, lerp);
	}
}
