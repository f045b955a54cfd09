/*
 * Turns the player transform around its vertical axis when a finger drags horizontally. Each
 * frame, unless Interface.TiendaVisible is set, CheckTouches goes through every touch. It stores
 * the touch's index in currTouch and calls a virtual hook for its phase. OnTouchBegan records
 * which finger to follow, and OnTouchMoved applies movement only from that finger.
 */
using UnityEngine;

public class TouchLogicV2 : MonoBehaviour {

	public Transform player;
	public float rotateSpeed = 100;
	public int invertPitch = 1;
	
	private float pitch;
	private float yaw;
	private Vector3 oRotation;
	private int currTouch = 0;
	private int touch2Watch;
	
	void Start () 
	{
		// The player's starting angles are the base that later drags add to.
		oRotation = player.eulerAngles;
		pitch = oRotation.x;
		yaw = oRotation.y;
	}
	
	public virtual void OnNoTouches()
	{
		
	}
	
	public virtual void OnTouchBegan()
	{
		// The finger that began the drag is the one that turns the view.
		touch2Watch = Input.GetTouch(currTouch).fingerId;
	}
	
	public virtual void OnTouchEnded()
	{
		
	}
	
	public virtual void OnTouchMoved()
	{
		if (Input.GetTouch(currTouch).fingerId != touch2Watch) return;
		// Yaw changes by horizontal drag times rotateSpeed, invertPitch and frame time, e.g. 10
		// pixels at 100 speed, 1 invertPitch and 0.02s gives 20 degrees.
		yaw += Input.GetTouch(currTouch).deltaPosition.x * rotateSpeed * invertPitch * Time.deltaTime;
		// This keeps pitch within -80 to 80 degrees.
		pitch = Mathf.Clamp(pitch, -80, 80);
		player.eulerAngles = new Vector3(pitch, yaw, 0);
		Debug.Log(player.eulerAngles);
	}
	
	public virtual void OnTouchBeganAnywhere()
	{
		
	}
	
	public virtual void OnTouchEndedAnywhere()
	{
		if(Input.touches.Length <= 0 || Input.GetTouch(currTouch).fingerId == touch2Watch)
			touch2Watch = 64;
	}
	
	public virtual void OnTouchMovedAnywhere()
	{
		
	}
	
	public virtual void OnTouchStayedAnywhere()
	{
		
	}
	
	void Update()
	{
		if(!Interface.TiendaVisible)
		{
				CheckTouches();
		}
	}
	
	public void CheckTouches()
	{
		if(Input.touches.Length <= 0)
		{
			OnNoTouches();	
		}
		else
		{
			for(int i = 0; i < Input.touchCount; i++)
			{
				// The hooks read the current touch through currTouch, so it must be set before
				// they are called.
				currTouch = i;
				if(Input.GetTouch(i).phase == TouchPhase.Began)
				{
					OnTouchBegan();
				}
				if(Input.GetTouch(i).phase == TouchPhase.Ended)
				{
					OnTouchEnded();
				}
				if(Input.GetTouch(i).phase == TouchPhase.Moved)
				{
					OnTouchMoved();
				}
			}
		}
	}
}
