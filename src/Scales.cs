/*
 * Grows the object uniformly at speed_ per second until its x scale reaches the starting x plus
 * scaleMax_, then snaps back to the starting scale.
 */
using UnityEngine;

public class Scales : MonoBehaviour {
	public float speed_ = 2.0f;
	public float scaleMax_ = 3.0f;
	private Vector3 prevScale;
	private float MaxScaleX; 
	
	void Start () {
		prevScale = transform.localScale;
		MaxScaleX = prevScale.x + scaleMax_; 
	}


	void Update () {

		if (transform.localScale.x < MaxScaleX) {
			transform.localScale += Vector3.one * speed_ * Time.deltaTime;
		} else {
			transform.localScale = prevScale;
		}
		
	}
}
