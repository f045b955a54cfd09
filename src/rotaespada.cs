using UnityEngine;

public class rotaespada : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Turns 40 degrees per second about local z, regardless of frame rate.
        transform.Rotate(new Vector3(0, 0, Time.deltaTime*40));
    }
}
