/*
 * Rotates the object each frame by rotationVector, in degrees per second around its local axes.
 */
using UnityEngine;

namespace TalleTra.LowPolyPoliceOfficersPack {
	public class Rotator : MonoBehaviour {
		public Vector3 rotationVector = Vector3.zero;

		void Update () {
			transform.Rotate(rotationVector * Time.deltaTime);
		}
	}
}
