/*
 * Test base class that resets the shared host state in its constructor, builds cube GameObjects,
 * and drives them by sending Start or Update to every object in the scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The host's part, as Unity does it: one scene, cleared before each test.</summary>
public abstract class Scene {
	/// <summary>
	/// Runs before each test body, so no state from an earlier test leaks in; this shared state is
	/// also why parallelization is off.
	/// </summary>
	protected Scene() {
		Object.scene.Clear();
		Input.axes.Clear();
		Event.current = null;
		Time.deltaTime = 0;
	}

	protected static Mesh Box(Vector3 size) {
		Vector3 h = size * 0.5f;
		// Two opposite corners, -h and h, give the box extents; size one gives corners at ±0.5.
		return new Mesh { vertices = new[] { -h, h } };
	}

	/// <summary>A unit cube mesh (MeshFilter and MeshRenderer) at a world position and scale.</summary>
	protected static GameObject Cube(string name, Vector3 position, Vector3 scale, Transform parent = null) {
		GameObject go = new GameObject(name);
		go.transform.localPosition = position;
		go.transform.localScale = scale;
		go.transform.parent = parent;
		go.AddComponent<MeshFilter>().sharedMesh = Box(Vector3.one);
		go.AddComponent<MeshRenderer>();
		return go;
	}

	protected static void StartAll() {
		// Walks a snapshot so objects created during a message don't alter the walk.
		foreach (GameObject go in Object.scene.ToArray()) go.SendMessage("Start");
	}

	protected static void Frames(int count, float deltaTime) {
		// Every frame uses the same deltaTime: 4 frames of 0.25 advance a 1-second tween to
		// completion.
		Time.deltaTime = deltaTime;
		for (int i = 0; i < count; i++) {
			foreach (GameObject go in Object.scene.ToArray()) go.SendMessage("Update");
		}
	}

	protected static void Near(Vector3 expected, Vector3 actual) {
		Assert.Equal(expected.x, actual.x, 2);
		Assert.Equal(expected.y, actual.y, 2);
		Assert.Equal(expected.z, actual.z, 2);
	}
}
