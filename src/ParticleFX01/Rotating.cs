using UnityEngine;

namespace ParticleFX01 {
	public class Rotating : MonoBehaviour {
		public Vector3 rotationSpeed = Vector3.zero;
		public Space relativeTo = Space.Self;

		/// <summary>
		/// Update this instance.
		/// </summary>
		void Update () {
			transform.Rotate(rotationSpeed * Time.deltaTime,relativeTo);
		}
		
		
		/// <summary>
		/// Forces a rotation
		/// </summary>
		/// <param name="time">Time.</param>
		public void ForcedRotation(float time){
			// Applies time seconds of rotation at once, independent of frame time.
			transform.Rotate(rotationSpeed*time,relativeTo);
		}
	}
}
