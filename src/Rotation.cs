/*
 * Spins the object each frame about direction, scaled by speed and frame time.
 */
using UnityEngine;

public class Rotation : MonoBehaviour {
	public float speed = 2.0f;
	public Vector3 direction = Vector3.up;

	void Update () {
		transform.Rotate (direction * speed * Time.deltaTime);
	}
}
