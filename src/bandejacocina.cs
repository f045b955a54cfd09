/*
 * Drags this object sideways by horizontal pointer movement once the pointer has moved more than
 * 10 pixels from the press, and keeps its x within -5 to 5.
 */
using UnityEngine;

public class bandejacocina : MonoBehaviour {

	private bool isDragging;

	private Vector2 startTouch = Vector2.zero;
	private Vector2 scrollPosition = Vector2.zero;
	// Use this for initialization
	void Start () {
	
	}

	void Update(){

		if(Input.GetMouseButtonDown(0)){
			startTouch = Input.mousePosition;
		}
		else if (Input.GetMouseButtonUp(0)){
			isDragging = false;
			// The pixel offset is converted to half-inch units through Screen.dpi, and on release
			// it is clamped to ±4.9 such units.
			float mifinpos=scrollPosition.x /(Screen.dpi / 2.0f);
			if(mifinpos>4.9f)
				scrollPosition =new Vector2(4.9f*(Screen.dpi / 2.0f),scrollPosition.y);
			if(mifinpos<-4.9f)
				scrollPosition =new Vector2(-4.9f*(Screen.dpi / 2.0f),scrollPosition.y);
		}
		else if (Input.GetMouseButton(0)){
			if(!isDragging){
				if (Mathf.Abs(startTouch.x - Input.mousePosition.x) > 10f
				    ){
					isDragging = true;
				}
			} else {
				float oldpos= (scrollPosition.x /(Screen.dpi / 2.0f));
				scrollPosition -= new Vector2(
					startTouch.x - Input.mousePosition.x,
					0);
				startTouch = Input.mousePosition;
				Vector3 minuevapos=transform.position;
				// The x comes from the offset before this frame's movement, so the object lags the
				// pointer by one frame.
				minuevapos.x =oldpos;

				if(minuevapos.x>5)
					minuevapos.x=5;
				if(minuevapos.x<-5)
					minuevapos.x=-5;

				transform.position =minuevapos;
			}
		}

	}
}
