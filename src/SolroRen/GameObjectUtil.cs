using UnityEngine;

namespace SolroRen {
	public class GameObjectUtil : MonoBehaviour {

		/// <summary>
		/// Determines whether a transform is child of another transform
		/// </summary>
		/// <param name="childTrans">Child transform.</param>
		/// <param name="parentTrans">Parent Transform.</param>
		/// <returns><c>true</c> if is child of the specified childTrans parentTrans; otherwise, <c>false</c>.</returns>
		public static bool isChild (Transform childTrans, Transform parentTrans) {
			bool returnValue = false;
			
			if (parentTrans != null) {
				Transform parentTransChild = childTrans.parent;
				
				if (parentTransChild != null) {
					if (parentTransChild == parentTrans) {
						returnValue = true;
					} else {
						returnValue = isChild (parentTransChild, parentTrans);
					}
				}
			}
			
			
			return returnValue;
		}

		/// <summary>
		/// Creates the child game object.
		/// </summary>
		/// <returns>The child game object.</returns>
		/// <param name="parent">Parent Game Object.</param>
		public static GameObject createChildGameObject (GameObject parent) {
			GameObject child = new GameObject("GameObject");
			
			if (parent != null) {
				// Local values are reset after parenting so the child sits exactly at the parent's
				// origin with no inherited offset.
				child.transform.parent = parent.transform;
				child.transform.localPosition = Vector3.zero;
				child.transform.localRotation = Quaternion.identity;
				child.transform.localScale = Vector3.one;
			}
			
			return child;
		}
	}
}
