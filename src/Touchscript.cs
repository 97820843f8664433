/*
 * Turns touches into up and down forces on this object's rigidbody through two on-screen buttons,
 * and draws those buttons, a start button and a wheel image with OnGUI. Awake loads the button
 * textures from Resources, Start lays out the rectangles from the screen size, and Update walks
 * every touch each frame. Each button is held by at most one finger, whose id is kept while it
 * stays inside. Pressing one button releases the other. The drawn rectangle switches between a
 * normal and a larger pressed version, so hit tests use whichever one is showing.
 */
using UnityEngine;

public class Touchscript: MonoBehaviour {

	/// <summary>
	/// Applyforce and Downforce are only ever set to their N (normal) or P (pressed) rectangle.
	/// </summary>
	private Rect Applyforce,ApplyforceP,ApplyforceN,Downforce,DownforceP,
	DownforceN,StartRect,SteerWheel;
	private Texture2D forward1, backward1, StartBtn;

	public float lowerY;
	public float upperY;
	
	/// <summary>
	/// A value of -1 means no finger holds that button; otherwise it is the fingerId of the holding
	/// finger.
	/// </summary>
	private int forwardFID = -1, backwardFID = -1, touchId = -1;
	public Vector3 input;
	public float SteerWheelAngle = 300;
	public Vector3 fixedPosition;
	private bool start,forward,backward,WheelTouched;
	public Texture2D steerwheelTex;
	public float SteerWheelTempAngle;
	public float WheelBackSpeed = 200;
	public Vector2 steerWheelcenter;
	public Vector2 touchpos;

	void Start (){
		fixedPosition = transform.position;
		start = backward = forward = false;

			// Widths and heights both use Screen.height, so the buttons stay square. On a
			// 1080-pixel-tall screen ApplyforceN is 243 pixels wide and ApplyforceP is 270,
			// shifted up and left so it roughly covers the same spot.
			ApplyforceN = new Rect(Screen.width* 0.025f, Screen.height* 0.73f, 
			               Screen.height* 0.225f, Screen.height* 0.225f);
			ApplyforceP = new Rect(Screen.width* 0.013f, Screen.height* 0.718f, 
			               Screen.height* 0.25f, Screen.height* 0.25f);
		SteerWheel = new Rect (Screen.width * 0.7f, Screen.height * 0.05f, 
		                       Screen.width * 0.25f, Screen.width * 0.25f);

			Applyforce = ApplyforceN;

			DownforceN = new Rect(Screen.width* 0.19f, Screen.height* 0.75f, 
			                      Screen.height* 0.2f, Screen.height* 0.2f);
			DownforceP = new Rect(Screen.width* 0.178f, Screen.height* 0.738f, 
			                      Screen.height* 0.225f, Screen.height* 0.225f);

		Downforce = DownforceN;

		StartRect = new Rect(Screen.width* 0.8f, Screen.height* 0.75f, 
		                          Screen.height* 0.2f, Screen.height* 0.2f);

	}
	
	void Awake (){
		forward1 = Resources.Load("Up Ward Btn", typeof(Texture2D)) as Texture2D;
		backward1= Resources.Load("Down ward Btn", typeof(Texture2D)) as Texture2D;
		StartBtn= Resources.Load("heli button", typeof(Texture2D)) as Texture2D;
	}
	
	void Update (){

		foreach (Touch t in Input.touches) {
			// Touch y counts from the bottom but GUI rectangles count from the top, so y is
			// flipped. A touch at y=100 on a 1080-pixel-tall screen tests as 980.
			touchpos = new Vector2(t.position.x, Screen.height - t.position.y);
				if (t.phase == TouchPhase.Began) {
						if (Applyforce.Contains (touchpos) && forwardFID == -1) {
								forwardFID = t.fingerId;
								Applyforce = ApplyforceP;
								backwardFID = -1;
			
								Downforce = DownforceN;
						} else if (Downforce.Contains (touchpos) && backwardFID == -1) {
								backwardFID = t.fingerId;
								Downforce = DownforceP;
								forwardFID = -1;
								Applyforce = ApplyforceN;
						}
		
			// Once start is true it stays set, so OnGUI stops drawing the start button.
			if(StartRect.Contains(touchpos) && !start){
				start = true;
			}

			}

			// A finger held inside its button pushes every frame. Sliding off drops the claim and
			// restores the normal rectangle.
			if (t.phase == TouchPhase.Stationary) {
					if (Applyforce.Contains (touchpos) && forwardFID == t.fingerId) {
							gameObject.rigidbody.AddForce (transform.up * 10);
					}  
					else if (forwardFID == t.fingerId) {
						forwardFID = -1;
						Applyforce = ApplyforceN;
				}

					if (Downforce.Contains (touchpos) && backwardFID == t.fingerId) {
							gameObject.rigidbody.AddForce (transform.up * -10);
					} else if (backwardFID == t.fingerId) {
						backwardFID = -1;
						Downforce = DownforceN;
				}
			}
		

				if (t.phase == TouchPhase.Moved) {

						if (Applyforce.Contains (touchpos) && forwardFID == t.fingerId) {
							gameObject.rigidbody.AddForce (transform.up * 10);
						} else if (forwardFID == t.fingerId) {
						forwardFID = -1;
						Applyforce = ApplyforceN;
				}

						if (Downforce.Contains (touchpos) && backwardFID == t.fingerId) {
								gameObject.rigidbody.AddForce (transform.up * -10);
						} else if (backwardFID == t.fingerId) {
						backwardFID = -1;
						Downforce = DownforceN;
				}
				}
		//end of moving.

		if (t.phase == TouchPhase.Ended) {
						// Release happens here only if the finger is still inside. Leaving the
						// button is handled by the stationary and moved checks.
						if (Applyforce.Contains (touchpos) && forwardFID == t.fingerId) {
								forwardFID = -1;
								Applyforce = ApplyforceN;
						}  
						
						if (Downforce.Contains (touchpos) && backwardFID == t.fingerId) {
								backwardFID = -1;
								Downforce = DownforceN;
						}
			}


				// If a touch is cancelled, we reset the related variables.
				
				if (t.phase == TouchPhase.Canceled) {
						if (Applyforce.Contains (touchpos) && forwardFID == t.fingerId) {
								forwardFID = -1;
								Applyforce = ApplyforceN;
						}  
						
						if (Downforce.Contains (touchpos) && backwardFID == t.fingerId) {
								backwardFID = -1;
								Downforce = DownforceN;
						}
				}
		}

	}
	
	
	void OnGUI(){

		if(!start){
			GUI.DrawTexture(StartRect, StartBtn);
			}
			GUI.DrawTexture(Applyforce, forward1);
			GUI.DrawTexture(Downforce, backward1);
			GUI.DrawTexture(SteerWheel, steerwheelTex);
	}


}
