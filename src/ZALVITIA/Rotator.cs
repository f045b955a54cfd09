/*
 * Spins the object every frame around upVec at rotationSpeed degrees per second, with direction
 * setting the sign and scale.
 */
using UnityEngine;

namespace ZALVITIA
{
	public class Rotator : MonoBehaviour {
		public float rotationSpeed = 55;
		public float direction = 1;
		public Vector3 upVec = Vector3.up;

		void Update () {
			transform.Rotate(upVec * Time.deltaTime * rotationSpeed * direction);
		}
	}
}
