/*
 * Zooms the camera by turning the horizontal drag of one watched finger into a field-of-view
 * change. Update calls CheckTouches every frame. CheckTouches walks all touches, stores each index
 * in currTouch and calls the virtual Began, Ended and Moved handlers, which read that shared
 * index. OnTouchBegan records which finger to watch, and OnTouchMoved reacts only to that finger.
 */
using UnityEngine;

public class CamaraZoom : MonoBehaviour {

	public Camera player;
	// Velocity of Rotation
	public float rotateSpeed = 100f;
	
	
	// Current field of view
	private float fieldOfView = 0.0f;
	
	// Index for storing current touch (i.e current finger on the screen)
	private int currTouch = 0;
	// Finger id of the touch we are watching to end so that we can detect the touch events :)
	private int touch2Watch = 0;
	// Inverts the zoom direction
	public int invertPitch = 1;

	void Start(){
		// Starts the running field of view from the camera's value so the first drag continues
		// from there instead of from zero.
		fieldOfView = player.fov;
	}	

	public virtual void OnNoTouches(){
		return;
	}

	// Touch event
	public virtual void OnTouchBegan(){
		touch2Watch = Input.GetTouch(currTouch).fingerId;
	}
	
	// Touch end event
	public virtual void OnTouchEnded(){
		
	}

	// We zoom the camera if we find a moved touch
	public virtual void OnTouchMoved () {
		if (Input.GetTouch(currTouch).fingerId != touch2Watch) return;
		// For example, a deltaPosition.x of 10 with rotateSpeed 100, invertPitch 1 and a deltaTime
		// of 0.02 adds 20 degrees before clamping.
		fieldOfView += Input.GetTouch(currTouch).deltaPosition.x * rotateSpeed * invertPitch * Time.deltaTime;
				// Keeps the zoom between 30 and 75 degrees.
				fieldOfView=Mathf.Clamp(fieldOfView,30,75);
				player.fov=fieldOfView;
		Debug.Log (fieldOfView);
	}
	
	// Anywhere Touch event
	public virtual void OnTouchBeganAnywhere(){
	}
	
	// If we end touch
	public virtual void OnTouchEndedAnywhere(){
		if (Input.touches.Length <= 0 || Input.GetTouch(currTouch).fingerId == touch2Watch) {
			touch2Watch = 0x40;
		}
	}
	
	public virtual void OnTouchMovedAnywhere () {
	}
	
	public virtual void OnTouchStayedAnywhere () {
	}

	

	// Update is called once per frame
	void Update () {
		// Check Touches
		CheckTouches();
	}
	
	public void CheckTouches(){
		if (Input.touches.Length <= 0) {
			OnNoTouches();
			return;
		} 
		
		// Itterate through all the touches that we have.
		for (int i= 0; i < Input.touchCount; i++){
			// Set the current touch index :)
			currTouch = i;
			// If touch has began
			if (Input.GetTouch(i).phase == TouchPhase.Began) {	
				OnTouchBegan();
			} 
			// If ended
			if (Input.GetTouch(i).phase == TouchPhase.Ended){
				OnTouchEnded();
				
			} 
			// If touch is moved
			if (Input.GetTouch(i).phase == TouchPhase.Moved){	
				OnTouchMoved();
			} 
		}
	}
}
