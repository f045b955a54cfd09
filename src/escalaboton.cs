using UnityEngine;

using UnityEngine.UI;

public class escalaboton : MonoBehaviour {

	/// <summary>
	/// Holds the default scale factor of 1.
	/// </summary>
	float scrfactor=1f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
