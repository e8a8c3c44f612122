/*
 * Recursively walks this object's hierarchy at Start, enabling projection on every CharacterJoint
 * and multiplying every Rigidbody mass by massMultiplier.
 */
using UnityEngine;

namespace TalleTra.LowPolyPoliceOfficersPack {
	public class RagdollConfigurator : MonoBehaviour {
		public float massMultiplier = 6f;
		
		void Start () {
			ChangeAllChildJoints(transform);
		}
		
		public void ChangeAllChildJoints(Transform src) {
			if (src.GetComponent<CharacterJoint>())
				src.GetComponent<CharacterJoint>().enableProjection = true;
			
			if (src.GetComponent<Rigidbody>())
				src.GetComponent<Rigidbody>().mass = (massMultiplier * src.GetComponent<Rigidbody>().mass);
			foreach(Transform child in src){
				ChangeAllChildJoints(child);
			}
		}
	}
}
