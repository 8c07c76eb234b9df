/*
 * Draws a layout button held at exactly width by height, since equal min and max options stop
 * GUILayout resizing it.
 */
using UnityEngine;

namespace SolroRen {
	public static class GUITools {
		
		public static bool panelButton(GUIContent content, float width, float height){
			return GUILayout.Button(content, GUILayout.MinWidth (width), GUILayout.MaxWidth (width),
			                     		GUILayout.MinHeight (height), GUILayout.MaxHeight (height));
		}
	}
}
