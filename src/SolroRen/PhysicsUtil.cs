/*
 * Adds colliders over a hierarchy and probes the bounds of a GameObject's biggest mesh for other
 * colliders. The two public probes slice the bounds into layers one radius apart, usually along y,
 * and hand each layer offset to a private overload of the same name that covers one row along the
 * longer horizontal axis. The overlap probe merges the rows and removes duplicates, triggers and
 * colliders nested under the probed object; the sphere-cast probe returns its raw hits. Both
 * return null instead of an empty array.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace SolroRen {
	public static class PhysicsUtil {
		
		/// <summary>
		/// Creates the collider recursively.
		/// </summary>
		/// <param name="objeto">Objeto.</param>
		/// <param name="colliderType">Collider type.</param>
		public static void createColliderRecur(GameObject objeto, Type colliderType) {
			if (objeto != null) {
				createCollider(objeto, colliderType);

				// Depth-first: each object gets its collider before its children are visited in
				// child-index order.
				for (int i = 0; i < objeto.transform.childCount; i++) {
					createColliderRecur(objeto.transform.GetChild(i).gameObject, colliderType);
				}
			}
		}

		/// <summary>
		/// Creates the collider for the current game object
		/// </summary>
		/// <param name="objeto">Objeto.</param>
		/// <param name="colliderType">Collider type.</param>
		public static void createCollider(GameObject objeto, Type colliderType) {
			if (objeto != null) {
				Transform trans = objeto.transform;

				// Only objects with a MeshRenderer and no Collider of any kind get one, so
				// repeated calls or a different collider type never stack colliders; colliderType
				// must be a Component type for AddComponent.
				if (trans.GetComponent<MeshRenderer>() != null && trans.GetComponent<Collider>() == null) {
					objeto.AddComponent(colliderType);
				}
			}
		}

		/// <summary>
		/// Removes the colliders recursively.
		/// </summary>
		/// <param name="objeto">Objeto.</param>
		public static void removeColliderRecur(GameObject objeto) {
			// GetComponentsInChildren includes objeto's own colliders and, in this overload, skips
			// inactive children, whose colliders remain.
			Collider[] colliders = objeto.GetComponentsInChildren<Collider>();

			foreach (Collider c in colliders) {
				// DestroyImmediate removes each collider at once rather than at frame end as
				// Destroy does, which also works in edit mode.
				UnityEngine.Object.DestroyImmediate(c);			
			}
		}
		
		/// <summary>
		/// Gets the obstaculos editor overlap.
		/// </summary>
		/// <returns>The obstaculos editor overlap.</returns>
		/// <param name="gameObject">Game object.</param>
		public static Collider[] getObstaculosEditorOverlap(GameObject gameObject) {
			Collider[] retorno = null;
			List<Collider> retornoCache = new List<Collider>();
			
			Renderer render = gameObject.renderer;
			
			// Falls back to the biggest mesh in the hierarchy when the object has no renderer of
			// its own; MeshUtil caches that lookup per GameObject.
			if (render == null) {
				render = MeshUtil.getBiggestMesh(gameObject);
			}
			
			// radio becomes the smallest of the three extents, so a sphere of that radius fits
			// inside the bounds on every axis. recorrerLargo stays true when x is not wider than
			// z, so rows run along z; minY marks y as the smallest extent, in which case layers
			// are stacked along the shorter horizontal axis instead of y.
			float radio = render.bounds.extents.x;
			
			bool recorrerLargo = true;
			if (radio > render.bounds.extents.z) {
				radio = render.bounds.extents.z;
				recorrerLargo = false;
			}

			bool minY = false;
			if (radio > render.bounds.extents.y) {
				radio = render.bounds.extents.y;
				minY = true;
			}


			int i = 0;
			float despl = 0.0f; 

			Collider[] resultadoParcial = null;

			bool sigue = true;
			// Each pass offsets a layer one radius further from the lower edge until its sphere
			// would reach the far edge. Example: extents x 1, y 2, z 3 give radio 1 and layers at
			// y offsets -1 and 0, then the test fails at 1 because 1 + 1 is not below 2. The radio
			// > 0 check stops a flat bounds from looping forever, since a zero step never advances
			// despl.
			do {
				if (!minY) {
					despl = -render.bounds.extents.y + radio + radio * i;
				} else {
					if (recorrerLargo) {
						despl = -render.bounds.extents.x + radio + radio * i;
					} else {
						despl = -render.bounds.extents.z + radio + radio * i;
					}
				}

				if (!minY) {
					sigue = (despl + radio) < render.bounds.extents.y;
				} else {
					if (recorrerLargo) {
						sigue = (despl + radio) < render.bounds.extents.x;
					} else {
						sigue = (despl + radio) < render.bounds.extents.z;
					}
				}
				if (sigue) {
					resultadoParcial = getObstaculosEditorOverlap(render, radio, recorrerLargo, minY, despl);
					
					if (resultadoParcial != null) {
						retornoCache.AddRange(resultadoParcial);
					}
					
					i++;
				} 
			} while (sigue && radio > 0);

			

			// One last layer flush with the far edge, 2 - 1 = 1 in the example, covers the strip
			// the loop's stop test leaves out.
			if (!minY) {
				despl = render.bounds.extents.y - radio;
			} else {
				if (recorrerLargo) {
					despl = render.bounds.extents.x - radio;
				} else {
					despl = render.bounds.extents.z - radio;
				}
			}

			resultadoParcial = getObstaculosEditorOverlap(render, radio, recorrerLargo, minY, despl);

			if (resultadoParcial != null) {
				retornoCache.AddRange(resultadoParcial);
			}
			
			if (retornoCache.Count > 0) {
				// The HashSet drops colliders found by several overlapping spheres before
				// filtering.
				HashSet<Collider> resultadoCache = new HashSet<Collider>(retornoCache);
				retornoCache.Clear();
				
				foreach (Collider c in resultadoCache) {
					// Drops a collider when the first Collider on its GameObject is a trigger, or
					// when it sits on an object nested below gameObject; colliders on gameObject
					// itself pass, because isChild only walks up the parents.
					if (!(c.GetComponent<Collider>() != null && c.GetComponent<Collider>().isTrigger)) {
						if (!GameObjectUtil.isChild(c.transform, gameObject.transform)) {
							retornoCache.Add(c);
						}
					} 
				}
				
				// null rather than an empty array when every hit was filtered out.
				if (retornoCache.Count > 0) {
					retorno = retornoCache.ToArray();
				}
			}
			
			return retorno;
		}

		/// <summary>
		/// Gets the obstaculos editor overlap.
		/// </summary>
		/// <returns>The obstaculos editor overlap.</returns>
		/// <param name="renderer">Renderer to check.</param>
		/// <param name="radio">Radio.</param>
		/// <param name="recorrerLargo">If set to <c>true</c> recorrerLargo (x axe).</param>
		/// <param name="minY">If set to <c>true</c> minY.</param>
		/// <param name="despl">Despl.</param>
		private static Collider[] getObstaculosEditorOverlap(
			Renderer renderer, float radio, bool recorrerLargo, bool minY, float despl) {
			
			// Samples one layer: the first sphere sits one radius inside one end of the bounds,
			// shifted by despl on y or, with minY, on the horizontal axis across the row.
			List<Collider> retorno = new List<Collider>();
			
			Vector3 posicion;
			
			if(recorrerLargo) {
				posicion = new Vector3(
					renderer.bounds.center.x,
					renderer.bounds.center.y,
					renderer.bounds.center.z + renderer.bounds.extents.z - radio);
				
				if (!minY) {
					posicion.y += despl;
				} else {
					posicion.x += despl;
				}
			} else {
				posicion = new Vector3(
					renderer.bounds.center.x - renderer.bounds.extents.x + radio,
					renderer.bounds.center.y,
					renderer.bounds.center.z);
				
				if (!minY) {
					posicion.y += despl;
				} else {
					posicion.z += despl;
				}
			}

			bool sigue = true;
			
			// Steps one radius per sphere, so neighbouring spheres overlap by half their diameter,
			// and the do-while always samples the start point. Example: center z 0, extent z 3,
			// radio 1 samples z 2, 1, 0, -1 and stops when the step reaches -2, which the closing
			// sphere below covers.
			do {
				retorno.AddRange(Physics.OverlapSphere(posicion, radio));

				if(recorrerLargo) {
					posicion = new Vector3(
						posicion.x,
						posicion.y,
						posicion.z - radio);

					sigue = posicion.z > renderer.bounds.center.z - renderer.bounds.extents.z + radio;
				} else {
					posicion = new Vector3(
						posicion.x + radio,
						posicion.y,
						posicion.z);
					
					sigue = posicion.x < renderer.bounds.center.x + renderer.bounds.extents.x - radio;
					
				}
			} while (sigue && radio > 0);
			
			// The closing sphere sits exactly one radius inside the far end, wherever the last
			// step landed.
			if(recorrerLargo){
				posicion = new Vector3(
					posicion.x,
					posicion.y,
					renderer.bounds.center.z - renderer.bounds.extents.z + radio);
			} else {
				posicion = new Vector3(
					renderer.bounds.center.x + renderer.bounds.extents.x - radio,
					posicion.y,
					posicion.z);
			}

			retorno.AddRange(Physics.OverlapSphere(posicion, radio));
			

			// Empty results become null, which the public caller tests before AddRange.
			if (retorno.Count == 0) {
				return null;
			}
			return retorno.ToArray();
		}

		/// <summary>
		/// Obtiene los obstaculos con un SphereCast.
		/// </summary>
		/// <returns>Los obstaculos.</returns>
		/// <param name="gameObject">GameObject objetivo.</param>
		public static RaycastHit[] getObstaculosEditorSphereCast(GameObject gameObject) {
			RaycastHit[] retorno = null;
			List<RaycastHit> retornoCache = new List<RaycastHit>();
			
			Renderer render = MeshUtil.getBiggestMesh (gameObject);
			// Only x and z set the radius here, so layers always step along y even when y is the
			// thinnest extent.
			float radio = render.bounds.extents.x;
			
			if (radio > render.bounds.extents.z) {
				radio = render.bounds.extents.z;
			} 
			
			int i = 0;
			float despl = 0.0f; 
			
			RaycastHit[] resultadoParcial = null;
			
			bool sigue = true;
			do {
				despl = -render.bounds.extents.y + radio + radio * i;
				sigue = (despl + radio) < render.bounds.extents.y;
				
				if (sigue) {
					// The private overload takes only the y offset and looks up the biggest mesh
					// and radius again itself; MeshUtil's cache returns the same renderer each
					// time.
					resultadoParcial = getObstaculosEditorSphereCast(gameObject, despl);
					
					if (resultadoParcial != null) {
						retornoCache.AddRange(resultadoParcial);
					}
					
					i++;
				} 
			} while (sigue && radio > 0);
			
			despl = render.bounds.extents.y - radio;
			resultadoParcial = getObstaculosEditorSphereCast(gameObject, despl);
			
			if (resultadoParcial != null) {
				retornoCache.AddRange(resultadoParcial);
			}
			
			// Hits are returned as found, with no deduplication or trigger filtering, so one
			// collider can appear once per layer and per cast direction.
			if (retornoCache.Count > 0) {
				retorno = retornoCache.ToArray();
			}
			
			return retorno;
		}
		
		/// <summary>
		/// Obtiene los obstaculos con un SphereCast.
		/// </summary>
		/// <returns>Los obstaculos.</returns>
		/// <param name="gameObject">GameObject o.</param>
		/// <param name="desplY">Desplazamiento en Y.</param>
		private static RaycastHit[] getObstaculosEditorSphereCast(GameObject gameObject, float desplY) {
			List<RaycastHit> retorno = new List<RaycastHit>();
			
			Renderer render = MeshUtil.getBiggestMesh (gameObject);
			float radio = render.bounds.extents.x;
			
			bool recorrerLargo = true;
			if (radio > render.bounds.extents.z) {
				radio = render.bounds.extents.z;
				recorrerLargo = false;
			}

			Vector3 punto1;
			Vector3 punto2;
			
			Vector3 direccion;
			Vector3 direccionRev;
			
			float distancia;
			
			// punto1 and punto2 sit one radius inside opposite ends of the longer horizontal axis,
			// and each cast runs toward the other end, so the row is swept from both directions.
			if(recorrerLargo) {
				punto1 = new Vector3(
					render.bounds.center.x,
					render.bounds.center.y + desplY,
					render.bounds.center.z + render.bounds.extents.z - radio);
				
				punto2 = new Vector3(
					render.bounds.center.x,
					render.bounds.center.y + desplY,
					render.bounds.center.z - render.bounds.extents.z + radio);
				
				direccion = -1 * Vector3.forward;
				direccionRev = Vector3.forward;

				// The sweep length is the gap between the two sphere centres, the size minus one
				// diameter; size z 6 with radio 1 gives 4.
				distancia = render.bounds.size.z - radio * 2.0f;
			} else {
				punto1 = new Vector3(
					render.bounds.center.x - render.bounds.extents.x + radio,
					render.bounds.center.y + desplY,
					render.bounds.center.z);
				
				punto2 = new Vector3(
					render.bounds.center.x + render.bounds.extents.x - radio,
					render.bounds.center.y + desplY,
					render.bounds.center.z);

				direccion = Vector3.right;
				direccionRev = -1 * Vector3.right;

				distancia = render.bounds.size.x - radio * 2.0f;
			}

			// When the row is no longer than the sphere's diameter the distance comes out zero, so
			// a tiny positive length keeps each cast a real sweep.
			if (Mathf.Abs(distancia) < 0.001f) {
				distancia = 0.001f;
			}

			Gizmos.DrawSphere(punto1, radio);
			Gizmos.DrawSphere(punto2, radio);
			
			retorno.AddRange(Physics.SphereCastAll(punto1, radio, direccion, distancia));
			retorno.AddRange(Physics.SphereCastAll(punto2, radio, direccionRev, distancia));
			
			if (retorno.Count == 0) {
				return null;
			}
			return retorno.ToArray();
		}
	
		/// <summary>
		/// Genera las fisicas del escenario.
		/// </summary>
		public static void generarFisicasEscenario() {
			// FindObjectsOfType returns only active loaded objects, so renderers on inactive
			// objects get no collider.
			MeshRenderer[] renders = UnityEngine.Object.FindObjectsOfType(typeof(MeshRenderer)) as MeshRenderer[];
			
			foreach(MeshRenderer r in renders) {
				Transform t = r.transform.root;
				
				string tag = t.tag;
				
				// The tag is read from each renderer's hierarchy root, so everything under a root
				// tagged Player is skipped whatever its own tag; createCollider leaves objects
				// that already have a collider alone.
				if (tag != "Player") {
					createCollider(r.gameObject, typeof(MeshCollider)); 
				}
			}
		}
	}
}
