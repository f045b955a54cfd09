using UnityEngine;

public class bocacollider : MonoBehaviour
{
	/// <summary>
	/// Collision events arrive here but cause no action.
	/// </summary>
	void OnCollisionEnter(Collision hit)
	{
	}

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
