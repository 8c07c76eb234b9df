using UnityEngine;
using System.Collections.Generic;

namespace SolroRen {
	public static class MeshUtil {
		public enum ALTURA_OBJETO {
			Superior, Centro, Inferior
		}
		
		#region --- Variables ---

		/// <summary>
		/// Results are kept per GameObject for the life of the domain; later changes to the
		/// hierarchy are not seen until clearCache runs.
		/// </summary>
		private static Dictionary <GameObject, MeshRenderer> bigMeshCache;
		#endregion

		static MeshUtil() {
			bigMeshCache =  new Dictionary<GameObject, MeshRenderer>();
		}

		private static void clearCache() {
			bigMeshCache.Clear();
		}

		/// <summary>
		/// Returns the mesh's width along x axis.
		/// </summary>
		/// <returns>The width.</returns>
		/// <param name="mesh">Mesh.</param>
		public static float getWidth (Mesh mesh) {
			// Works in mesh local space, so scale and rotation of the transform are ignored. An
			// empty mesh returns MinValue minus MaxValue, a large negative number.
			Vector3[] vertices = mesh.vertices;
			float maxX = float.MinValue;
			float minX = float.MaxValue;
			
			foreach(Vector3 vector in vertices){
				if(vector.x > maxX){
					maxX = vector.x;
				}
				if(vector.x < minX){
					minX = vector.x;
				}
			}
			
			return maxX - minX;
		}
		
		/// <summary>
		/// Returns the mesh's height along y axis
		/// </summary>
		/// <returns>The height.</returns>
		/// <param name="mesh">Mesh.</param>
		public static float getHeight(Mesh mesh) {
			Vector3[] vertices = mesh.vertices;
			float maxY = float.MinValue;
			float minY = float.MaxValue;
			
			foreach(Vector3 vector in vertices){
				if(vector.y > maxY){
					maxY = vector.y;
				}
				if(vector.y < minY){
					minY = vector.y;
				}
			}
			
			return maxY - minY;
		}

		/// <summary>
		/// Returns the mesh's depth along z axis
		/// </summary>
		/// <returns>The depth.</returns>
		/// <param name="mesh">Mesh.</param>
		public static float getDepth(Mesh mesh) {
			Vector3[] vertices = mesh.vertices;
			float maxZ = float.MinValue;
			float minZ = float.MaxValue;
			
			foreach(Vector3 vector in vertices){
				if(vector.z > maxZ){
					maxZ = vector.z;
				}
				if(vector.z < minZ){
					minZ = vector.z;
				}
			}
			
			return maxZ - minZ;
		}

		/// <summary>
		/// Returns the GameObject's biggest mesh contained in all of its child gameObjects.
		/// When a mesh is not found returns null.
		/// </summary>
		/// <returns>Mesh renderer.</returns>
		/// <param name="objeto">GameObject.</param>
		public static MeshRenderer getBiggestMesh(GameObject objeto){
			MeshRenderer returnMeshRenderer;
			// A cached answer is returned before any search; a null objeto skips the lookup.
			if(objeto != null && bigMeshCache.TryGetValue(objeto, out returnMeshRenderer)){
				return returnMeshRenderer;
			}
			
			MeshRenderer cacheMesh = null;
			
			if(objeto != null){
				MeshRenderer mesh = objeto.GetComponent<MeshRenderer>();
				
				if(mesh != null){
					// cacheMesh is always null here, so a MeshRenderer on the object itself is
					// always taken as the first candidate.
					if(cacheMesh == null || getVolume(cacheMesh.bounds) < getVolume(mesh.bounds)){
						cacheMesh = mesh;
					}
				}
				
				List<MeshRenderer> mallas = new List<MeshRenderer>();
				
				// Recursing fills the cache for every descendant too, so later calls on children
				// are cheap.
				foreach(Transform t in objeto.transform){
					mallas.Add(getBiggestMesh(t.gameObject));
				}
				
				foreach(MeshRenderer malla in mallas){
					if(malla != null){
						// Compares world-space bounds volume; ties keep the earlier candidate.
						if(cacheMesh == null 
						   || getVolume(cacheMesh.bounds) < getVolume(malla.bounds)){
							cacheMesh = malla;
						}
					}
				}
			}
			// Objects with no mesh are not cached, so they are searched again on every call.
			if(cacheMesh != null){
				bigMeshCache.Add(objeto, cacheMesh);
			}
			
			return cacheMesh;
		}

		/// <summary>
		/// Gets the volume of a mesh using its bounds.
		/// </summary>
		/// <returns>float</returns>
		/// <param name="meshBounds">Mesh's bounds.</param>
		public static float getVolume(Bounds meshBounds){
			// Box volume of the bounds, e.g. size 2 by 3 by 4 gives 24; a flat mesh gives 0.
			return meshBounds.size.x * meshBounds.size.y * meshBounds.size.z;
		}
	
		/// <summary>
		/// Gets the bounds of a mesh using its local values.
		/// </summary>
		/// <returns>Vector3</returns>
		/// <param name="mesh">MeshFilter.</param>
		public static Vector3 getMeshSize(MeshFilter mesh){
			Vector3 meshSize = new Vector3();

			if(mesh != null){
				// Local mesh bounds times lossyScale; Abs undoes negative scale, e.g. size 2 with
				// scale -3 gives 6.
				meshSize = mesh.sharedMesh.bounds.size;
				meshSize.Scale(mesh.transform.lossyScale);
				meshSize.x = Mathf.Abs(meshSize.x);
				meshSize.y = Mathf.Abs(meshSize.y);
				meshSize.z = Mathf.Abs(meshSize.z);
			}
			
			return meshSize;
		}

		/// <summary>
		/// Gets the GameObject's size, using its biggest mesh.
		/// </summary>
		/// <returns>Vector3</returns>
		/// <param name="objeto">GameObject.</param>
		public static Vector3 getSize(GameObject objeto){
			Vector3 meshSize = new Vector3();
			MeshRenderer mesh = getBiggestMesh(objeto);
			
			if(mesh != null){
				// Assumes the biggest renderer's GameObject also has a MeshFilter.
				meshSize = getMeshSize(mesh.gameObject.GetComponent<MeshFilter>());
			}
			
			return meshSize;
		}

		/// <summary>
		/// Gets the GameObject's center, using its biggest mesh.
		/// </summary>
		/// <returns>Center</returns>
		/// <param name="objeto">GameObject.</param>
		public static Vector3 getCenter(GameObject objeto){
			Vector3 center = Vector3.zero;
			MeshRenderer mesh = getBiggestMesh(objeto);
			
			if(mesh != null){
				center = mesh.bounds.center;
			}
			
			return center;
		}

		/// <summary>
		/// Gets the GameObject's bottom border, using its biggest mesh.
		/// </summary>
		/// <returns>The bottom.</returns>
		/// <param name="objeto">GameObject.</param>
		public static Vector3 getBottom(GameObject objeto){
			Vector3 bottom = Vector3.zero;
			MeshRenderer mesh = getBiggestMesh(objeto);
			
			if(mesh != null){
				bottom = mesh.bounds.center;
				bottom.y -= mesh.bounds.extents.y;
			}
			
			return bottom;
		}

		/// <summary>
		/// Gets the GameObject's top border, using its biggest mesh.
		/// </summary>
		/// <returns>The top.</returns>
		/// <param name="objeto">GameObject.</param>
		public static Vector3 getTop(GameObject objeto){
			Vector3 top = Vector3.zero;
			MeshRenderer mesh = getBiggestMesh(objeto);
			
			if(mesh != null){
				top = mesh.bounds.center;
				top.y += mesh.bounds.extents.y;
			}
			
			return top;
		}
		
		/// <summary>
		/// Gets the GameObject's front border, using its biggest mesh.
		/// </summary>
		/// <returns>The Front position.</returns>
		/// <param name="objeto">GameObject.</param>
		public static Vector3 getFront(GameObject objeto){
			Vector3 front = Vector3.zero;
			MeshRenderer mesh = getBiggestMesh(objeto);
			
			if(mesh != null){
				Vector3 scale = mesh.transform.lossyScale;
				MeshFilter mf = mesh.gameObject.GetComponent<MeshFilter>();
				
				// Mixes world bounds center with local z extent, scaled, along objeto's forward,
				// not the mesh's own forward.
				front = mesh.bounds.center - mf.sharedMesh.bounds.extents.z * scale.z * objeto.transform.forward;
			}
			
			return front;
		}

		/// <summary>
		/// Enables or Disables the game object Renderers, like Mesh Renderer or Particle System.
		/// </summary>
		/// <param name="objeto">GameObject GameObject.</param>
		/// <param name="enabled">true or false.</param>
		public static void setRendererEnabled(GameObject objeto, bool enabled){
			if(objeto != null){
				Renderer[] renderers = objeto.GetComponentsInChildren<Renderer>();
				if(renderers != null){
					foreach(Renderer render in renderers){
						render.enabled = enabled;
					}
				}
			}
		}
	
		/// <summary>
		/// Calcula la altura de un objeto con respecto a otro, de la parte indicada
		/// </summary>
		/// <returns>float</returns>
		/// <param name="objetoSuperior">GameObject</param>
		/// <param name="objetoInferior">GameObject</param>
		/// <param name="altura">Tipo de altura</param>
		public static float calcularAlturaObjeto(GameObject objetoSuperior, GameObject objetoInferior, ALTURA_OBJETO altura){
			float returnValue = 0f;
			
			if(objetoSuperior != null && objetoInferior != null){
				Vector3 positionSuperior;
				Vector3 positionInferior;

				switch(altura){
				case ALTURA_OBJETO.Superior:
					positionSuperior = getTop(objetoSuperior);
					positionInferior = getTop(objetoInferior);
					break;
				case ALTURA_OBJETO.Inferior:
					positionSuperior = getBottom(objetoSuperior);
					positionInferior = getBottom(objetoInferior);
					break;
				default:
					positionSuperior = getCenter(objetoSuperior);
					positionInferior = getCenter(objetoInferior);
					break;
				}
				
				// Absolute difference, so the argument order of the two objects does not change
				// the sign.
				returnValue = Mathf.Abs(positionSuperior.y - positionInferior.y);
			}
			
			return returnValue;
		}

		/// <summary>
		/// Calcula la altura de un objeto con respecto a otro, de la parte indicada
		/// </summary>
		/// <returns>float</returns>
		/// <param name="objetoSuperior">GameObject</param>
		/// <param name="objetoInferiorType">Type del Game Object que sirve como referencia.</param>
		/// <param name="alturaObjeto">Tipo de medida del objeto</param>
		public static float calcularAlturaObjeto(GameObject objetoSuperior, System.Type objetoInferiorType, ALTURA_OBJETO alturaObjeto){
			// Ray distance from the center down to the first matching object, then shifted by half
			// the height to measure from the top or bottom.
			float returnValue = calcularAlturaObjeto(objetoSuperior, objetoInferiorType);
			Vector3 size = getSize(objetoSuperior);

			switch(alturaObjeto){
			case ALTURA_OBJETO.Inferior:
				returnValue -= size.y / 2f;
				break;
			case ALTURA_OBJETO.Superior:
				returnValue += size.y / 2f;
				break;
			default:
				break;
			}
			
			return returnValue;
		}
		
		/// <summary>
		/// Calcula la altura de un objeto con respecto al materialObjeto.
		/// </summary>
		/// <returns>float</returns>
		/// <param name="objetoSuperior">GameObject superior</param>
		/// <param name="objetoInferiorType">Type del game object inferior.</param>
		public static float calcularAlturaObjeto(GameObject objetoSuperior, System.Type objetoInferiorType){
			float returnValue = 0f;
			
			if(objetoSuperior != null){
				MeshRenderer mesh = getBiggestMesh(objetoSuperior);
				
				if(mesh != null){
					Vector3 center = mesh.bounds.center;
					// Casts from the world-space center of the biggest mesh straight down with no
					// length limit.
					RaycastHit[] hits = Physics.RaycastAll(center, -Vector3.up);
					
					// If nothing matches, MaxValue is returned as the height.
					float distancia = System.Single.MaxValue;
		
					foreach(RaycastHit r in hits){
						// Matches when the hit GameObject's own type equals the given type or it
						// has a component of that type.
						if(r.collider.gameObject.GetType() == objetoInferiorType
						   || r.collider.gameObject.GetComponent(objetoInferiorType) != null){
							if(r.distance < distancia){
								distancia = r.distance;
							}
						}
		 			}
					
					returnValue = distancia;
				}
			}
			
			return returnValue;
		}

	}
}
