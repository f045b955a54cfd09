/*
 * Logs a message each time another collider enters this object's trigger.
 */
using UnityEngine;

public class EdgeTrigger: MonoBehaviour
{
	void OnTriggerEnter ()
	{
		Debug.Log ("OnTriggerEnter..");
	}
}
