/*
 * Scrolls the main texture offset along direction at speed per second.
 */
using UnityEngine;

public class ScrollUV : MonoBehaviour {
	public Vector2 direction = new Vector2 (1, 0);
	public float speed = 1;

	void Update () {
		renderer.material.mainTextureOffset += direction * speed * Time.deltaTime;
	}
}
