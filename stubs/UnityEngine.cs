// Stand-in for the Unity engine (UnityEngine), not Unity itself: a scene of GameObjects kept in
// memory, with only the members that src/ calls and the levers a host sets (Time, Screen, Input,
// Event, Application). Physics works on the world boxes of meshes; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {
	public class Object {
		/// <summary>Every GameObject made since the host last cleared the list.</summary>
		public static readonly List<GameObject> scene = new List<GameObject>();
		public string name;

		/// <summary>
		/// Only a null reference is false in this stub. Unity also treats a destroyed object as
		/// false, so an object passed to DestroyImmediate stays true here.
		/// </summary>
		public static implicit operator bool(Object obj) {
			return (object)obj != null;
		}

		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in scene) {
				if (type.IsInstanceOfType(go)) found.Add(go);
				found.AddRange(go.components.Where(type.IsInstanceOfType));
			}
			Object[] result = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(result);
			return result;
		}

		/// <summary>
		/// Destroying a GameObject here only takes it out of scene, and its children stay in the
		/// list. Unity destroys the children and components with it.
		/// </summary>
		public static void DestroyImmediate(Object obj) {
			Component component = obj as Component;
			if (component != null) component.gameObject.components.Remove(component);
			else scene.Remove((GameObject)obj);
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			scene.Add(this);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public Component AddComponent(Type componentType) {
			Component component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type) {
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public T GetComponent<T>() {
			return (T)(object)GetComponent(typeof(T));
		}

		public T[] GetComponentsInChildren<T>() {
			List<T> found = components.OfType<T>().ToList();
			foreach (Transform child in transform) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		/// <summary>Calls the method of that name, public or private, on each script that has it.</summary>
		public void SendMessage(string methodName, object value = null) {
			// A method name that no script has is skipped silently here. Unity's SendMessage by
			// default logs an error when nothing receives it.
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray()) {
				MethodInfo method = script.GetType().GetMethod(methodName,
					BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if (method != null) {
					object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
					method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
				}
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
	}

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable {
		private Transform _parent;
		private readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>As in Unity, the world pose stays: the local values change under the new parent.</summary>
		public Transform parent {
			get { return _parent; }
			set {
				Vector3 worldPosition = position, worldScale = lossyScale;
				Quaternion worldRotation = rotation;
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
				Vector3 parentScale = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(worldScale.x / parentScale.x, worldScale.y / parentScale.y, worldScale.z / parentScale.z);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform root { get { return _parent == null ? this : _parent.root; } }

		public IEnumerator GetEnumerator() {
			return children.ToArray().GetEnumerator();
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Quaternion rotation {
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Vector3 lossyScale {
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 point) {
			point = localPosition + localRotation * Vector3.Scale(localScale, point);
			return _parent == null ? point : _parent.TransformPoint(point);
		}

		public Vector3 InverseTransformPoint(Vector3 point) {
			if (_parent != null) point = _parent.InverseTransformPoint(point);
			point = Quaternion.Inverse(localRotation) * (point - localPosition);
			return new Vector3(point.x / localScale.x, point.y / localScale.y, point.z / localScale.z);
		}

		public void Rotate(Vector3 eulerAngles, Space relativeTo = Space.Self) {
			Quaternion turn = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self) localRotation = localRotation * turn;
			else rotation = turn * rotation;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) {
			Rotate(new Vector3(xAngle, yAngle, zAngle));
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x; this.y = y; this.z = z;
		}

		internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
		internal N.Vector3 numerics { get { return new N.Vector3(x, y, z); } }
		internal float this[int index] { get { return index == 0 ? x : index == 1 ? y : z; } }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }

		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public void Scale(Vector3 scale) { this = Scale(this, scale); }

		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x; this.y = y;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }

		public override string ToString() { return string.Format("({0:F2}, {1:F2})", x, y); }
	}

	public struct Quaternion {
		private const float DEG_TO_RAD = MathF.PI / 180;
		private N.Quaternion value;

		private Quaternion(N.Quaternion value) { this.value = value; }

		public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.value * b.value); }
		public static Vector3 operator *(Quaternion q, Vector3 v) { return new Vector3(N.Vector3.Transform(v.numerics, q.value)); }
		public static Quaternion Inverse(Quaternion q) { return new Quaternion(N.Quaternion.Inverse(q.value)); }

		/// <summary>Unity's order: z, then x, then y.</summary>
		public static Quaternion Euler(Vector3 euler) {
			return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(euler.y * DEG_TO_RAD, euler.x * DEG_TO_RAD, euler.z * DEG_TO_RAD));
		}

		/// <summary>The angles Euler takes back, each in [0,360).</summary>
		public Vector3 eulerAngles {
			get {
				N.Quaternion q = N.Quaternion.Normalize(value);
				float x = MathF.Asin(Math.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1f, 1f));
				float y = MathF.Atan2(2 * (q.X * q.Z + q.W * q.Y), 1 - 2 * (q.X * q.X + q.Y * q.Y));
				float z = MathF.Atan2(2 * (q.X * q.Y + q.W * q.Z), 1 - 2 * (q.X * q.X + q.Z * q.Z));
				return new Vector3(Degrees(x), Degrees(y), Degrees(z));
			}
		}

		private static float Degrees(float radians) {
			return (radians / DEG_TO_RAD % 360 + 360) % 360;
		}
	}

	public static class Mathf {
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
	}

	public struct Bounds {
		public Vector3 center, extents;

		public Bounds(Vector3 center, Vector3 size) {
			this.center = center;
			extents = size * 0.5f;
		}

		public Vector3 size { get { return extents * 2; } }
		internal Vector3 min { get { return center - extents; } }
		internal Vector3 max { get { return center + extents; } }

		internal static Bounds Around(IEnumerable<Vector3> points) {
			Vector3[] p = points.ToArray();
			if (p.Length == 0) return new Bounds();
			Vector3 min = new Vector3(p.Min(v => v.x), p.Min(v => v.y), p.Min(v => v.z));
			Vector3 max = new Vector3(p.Max(v => v.x), p.Max(v => v.y), p.Max(v => v.z));
			return new Bounds((min + max) * 0.5f, max - min);
		}

		/// <summary>The world box around the corners of the GameObject's mesh bounds.</summary>
		internal static Bounds OfMesh(GameObject go) {
			MeshFilter filter = go.GetComponent<MeshFilter>();
			if (filter == null || filter.sharedMesh == null) return new Bounds(go.transform.position, Vector3.zero);
			Bounds local = filter.sharedMesh.bounds;
			List<Vector3> corners = new List<Vector3>();
			for (int i = 0; i < 8; i++) {
				Vector3 sign = new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1);
				corners.Add(go.transform.TransformPoint(local.center + Vector3.Scale(sign, local.extents)));
			}
			return Around(corners);
		}
	}

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public Bounds bounds { get { return Bounds.Around(vertices); } }
	}

	public class MeshFilter : Component {
		public Mesh sharedMesh;
	}

	public class Material : Object {
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component {
		private Material _material;
		public bool enabled = true;
		/// <summary>
		/// The material is a blank Material made on first use. Unity's Renderer.material copies the
		/// renderer's shared material instead.
		/// </summary>
		public Material material { get { return _material ?? (_material = new Material()); } }
		public Bounds bounds { get { return Bounds.OfMesh(gameObject); } }
	}

	public class MeshRenderer : Renderer {
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class MeshCollider : Collider {
	}

	public class Rigidbody : Component {
		public bool freezeRotation;
	}

	public class TextMesh : Component {
		public string text;
	}

	public class Camera : Component {
		public float fieldOfView = 60;

		public static Camera main {
			get {
				GameObject go = scene.FirstOrDefault(o => o.tag == "MainCamera" && o.GetComponent<Camera>() != null);
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		/// <summary>The ray from the camera through a pixel counted from the bottom left.</summary>
		public Ray ScreenPointToRay(Vector3 position) {
			// The ray starts at the camera's position in this stub, where Unity starts it on the
			// near clip plane. The stub also ignores the camera's viewport rect and uses the whole
			// Screen.
			float tan = MathF.Tan(fieldOfView * MathF.PI / 360);
			float aspect = (float)Screen.width / Screen.height;
			Vector3 local = new Vector3((2 * position.x / Screen.width - 1) * tan * aspect, (2 * position.y / Screen.height - 1) * tan, 1);
			return new Ray(transform.position, transform.rotation * local);
		}
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = new Vector3(N.Vector3.Normalize(direction.numerics));
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	/// <summary>Every collider of the scene, by the world box of the mesh on its GameObject.</summary>
	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			RaycastHit[] hits = Cast(ray, 0, maxDistance);
			hitInfo = hits.OrderBy(h => h.distance).FirstOrDefault();
			return hits.Length > 0;
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction) {
			return Cast(new Ray(origin, direction), 0, float.PositiveInfinity);
		}

		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance) {
			return Cast(new Ray(origin, direction), radius, maxDistance);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) {
			return Colliders().Where(c => {
				Bounds box = Bounds.OfMesh(c.gameObject);
				float squared = 0;
				for (int i = 0; i < 3; i++) {
					float outside = Math.Max(Math.Max(box.min[i] - position[i], position[i] - box.max[i]), 0);
					squared += outside * outside;
				}
				return squared <= radius * radius;
			}).ToArray();
		}

		private static IEnumerable<Collider> Colliders() {
			return Object.scene.SelectMany(go => go.components.OfType<Collider>()).ToArray();
		}

		/// <summary>Where the ray enters each box, grown by radius; a ray that starts inside a box does not hit it.</summary>
		private static RaycastHit[] Cast(Ray ray, float radius, float maxDistance) {
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider collider in Colliders()) {
				Bounds box = Bounds.OfMesh(collider.gameObject);
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				for (int i = 0; i < 3; i++) {
					float origin = ray.origin[i], direction = ray.direction[i];
					// For SphereCastAll the box grows by radius on each axis, which keeps square
					// corners, while Unity sweeps a true sphere. A collider the sphere already
					// touches at the origin is not reported here, while Unity reports it with
					// distance zero.
					float low = box.min[i] - radius, high = box.max[i] + radius;
					if (direction == 0) {
						if (origin < low || origin > high) exit = float.NegativeInfinity;
						continue;
					}
					float t1 = (low - origin) / direction, t2 = (high - origin) / direction;
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter > 0 && enter <= exit && enter <= maxDistance) {
					hits.Add(new RaycastHit { collider = collider, point = ray.origin + ray.direction * enter, distance = enter });
				}
			}
			return hits.ToArray();
		}
	}

	public static class Time {
		/// <summary>
		/// A writable field here, read-only in Unity; it keeps whatever the host last set, and 0
		/// until then.
		/// </summary>
		public static float deltaTime;
	}

	public static class Screen {
		/// <summary>
		/// The screen size is fixed at 640×480 unless the host changes it, while Unity reports the
		/// real window size.
		/// </summary>
		public static int width = 640;
		public static int height = 480;
	}

	public static class Input {
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static float GetAxis(string axisName) {
			float value;
			// Any axis name missing from axes reads 0 here. Unity throws an ArgumentException for
			// an axis that is not set up in its Input Manager.
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}
	}

	public class Event {
		/// <summary>A click for the GUI, at mousePosition counted from the top left; null when none.</summary>
		public static Event current;
		public Vector2 mousePosition;
	}

	public static class Application {
		/// <summary>
		/// Null until the host sets it, whereas Unity always gives the project's Assets folder.
		/// </summary>
		public static string dataPath;
	}

	public class GUIContent {
		public GUIContent(string text) { }
	}

	public sealed class GUILayoutOption {
		internal readonly string kind;
		internal readonly float value;

		internal GUILayoutOption(string kind, float value) {
			this.kind = kind;
			this.value = value;
		}
	}

	public static class GUILayout {
		public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption("MinWidth", minWidth); }
		public static GUILayoutOption MaxWidth(float maxWidth) { return new GUILayoutOption("MaxWidth", maxWidth); }
		public static GUILayoutOption MinHeight(float minHeight) { return new GUILayoutOption("MinHeight", minHeight); }
		public static GUILayoutOption MaxHeight(float maxHeight) { return new GUILayoutOption("MaxHeight", maxHeight); }

		/// <summary>Laid at (0,0); true when Event.current holds a click inside it.</summary>
		public static bool Button(GUIContent content, params GUILayoutOption[] options) {
			Event click = Event.current;
			return click != null && click.mousePosition.x >= 0 && click.mousePosition.y >= 0
				&& click.mousePosition.x < Size(options, "Width") && click.mousePosition.y < Size(options, "Height");
		}

		// A button has no size of its own here: the largest minimum, capped by the smallest maximum.
		private static float Size(GUILayoutOption[] options, string axis) {
			float size = options.Where(o => o.kind == "Min" + axis).Select(o => o.value).DefaultIfEmpty(0).Max();
			return options.Where(o => o.kind == "Max" + axis).Select(o => o.value).Append(size).Min();
		}
	}

	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}

	public static class Gizmos {
		/// <summary>Draws nothing: no renderer is rebuilt here.</summary>
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
