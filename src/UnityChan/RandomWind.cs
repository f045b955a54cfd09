/*
 * Each frame this sets every spring bone's springForce to a small sideways push from Perlin noise
 * over time, or to zero when wind is off.
 */
using UnityEngine;

namespace UnityChan
{
	public class RandomWind : MonoBehaviour
	{
		private SpringBone[] springBones;
		public bool isWindActive = true;

	
		// Use this for initialization
		void Start ()
		{
			springBones = GetComponent <SpringManager>().springBones;
		}
	
	
		// Update is called once per frame
		void Update ()
		{
			Vector3 moveTmp = Vector3.zero;
			if (isWindActive){
				// PerlinNoise gives roughly 0 to 1, so the x force stays near 0 to 0.005.
				moveTmp = new Vector3 (Mathf.PerlinNoise (Time.time, 0)*0.005f, 0.0f, 0.0f);
			}
			for (int i = 0; i <springBones.Length; i++){
				springBones[i].springForce = moveTmp;
			}
		}
	}
}
