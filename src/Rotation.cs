using UnityEngine;

public class Rotation : MonoBehaviour {
	public float speed = 2.0f;
	public Vector3 direction = new Vector3(0.0f, 1.0f, 0.0f);

	void Update () {
		// speed is in degrees per second scaled by direction; the default turns 2 degrees per
		// second around y.
		transform.Rotate (direction * speed * Time.deltaTime);
	}
}
