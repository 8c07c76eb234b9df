using UnityEngine;

public class AutoEnableRenderer : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Only the renderer on this GameObject is enabled; child renderers keep their state.
		if (renderer != null) {
			renderer.enabled = true;
		}
	}	
}
