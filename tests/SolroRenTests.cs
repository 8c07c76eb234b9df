/*
 * Exercises the SolroRen helper classes through xUnit facts, each building its own objects and
 * asserting the values the helpers return. The numbers in the asserts come from the sizes,
 * positions and scales given to Cube and Box.
 */
using System.IO;
using System.Linq;
using SolroRen;
using UnityEngine;
using Xunit;

public class SolroRenTests : Scene {
	[Fact]
	public void EnumUtilNamesIndexesAndCounts() {
		// Index 1 of METRICS is CENTIMETROS, and METRICS has three members.
		Assert.Equal("Centro", EnumUtil.getEnumString(typeof(MeshUtil.ALTURA_OBJETO), MeshUtil.ALTURA_OBJETO.Centro));
		Assert.Equal(MetricsUtil.METRICS.CENTIMETROS, EnumUtil.getElementAtIndex(typeof(MetricsUtil.METRICS), 1));
		Assert.Equal(3, EnumUtil.getLenght(typeof(MetricsUtil.METRICS)));
	}

	[Fact]
	public void EnumUtilPastTheEndIsNull() {
		// Index 3 is one past the last of the three members, so the lookup yields null and does
		// not throw.
		Assert.Null(EnumUtil.getElementAtIndex(typeof(MetricsUtil.METRICS), 3));
	}

	[Fact]
	public void PanelButtonIsPinnedToItsSize() {
		GUIContent content = new GUIContent("Medir");
		// With no current event set, the button reports false. It reports true only once a mouse
		// position falls inside the 100 by 20 area.
		Assert.False(GUITools.panelButton(content, 100, 20));
		Event.current = new Event { mousePosition = new Vector2(90, 15) };
		Assert.True(GUITools.panelButton(content, 100, 20));
		// An x of 110 is outside the 100-wide area, so the same button now reports false.
		Event.current.mousePosition = new Vector2(110, 15);
		Assert.False(GUITools.panelButton(content, 100, 20));
	}

	[Fact]
	public void GameObjectUtilMakesChildrenAndFindsThemAtAnyDepth() {
		GameObject parent = new GameObject("parent");
		parent.transform.localPosition = new Vector3(1, 2, 3);
		parent.transform.localEulerAngles = new Vector3(0, 90, 0);
		parent.transform.localScale = new Vector3(2, 2, 2);
		GameObject child = GameObjectUtil.createChildGameObject(parent);
		GameObject grandChild = GameObjectUtil.createChildGameObject(child);
		// The grandchild sits at the parent's world position, with unit local scale and the
		// parent's 90-degree yaw. So each new child starts at zero local position, identity
		// rotation and unit scale, and does not copy the parent's scale.
		Near(new Vector3(1, 2, 3), grandChild.transform.position);
		Near(Vector3.one, grandChild.transform.localScale);
		Near(new Vector3(0, 90, 0), grandChild.transform.rotation.eulerAngles);
		// isChild matches at a depth of two, but not in the reverse direction.
		Assert.True(GameObjectUtil.isChild(grandChild.transform, parent.transform));
		Assert.False(GameObjectUtil.isChild(parent.transform, child.transform));
	}

	[Fact]
	public void MeshExtentsAlongEachAxis() {
		Mesh mesh = Box(new Vector3(2, 3, 4));
		// Width, height and depth are the mesh's extents along x, y and z, in that order.
		Assert.Equal(2f, MeshUtil.getWidth(mesh));
		Assert.Equal(3f, MeshUtil.getHeight(mesh));
		Assert.Equal(4f, MeshUtil.getDepth(mesh));
	}

	[Fact]
	public void BiggestMeshIsChosenByWorldVolumeAndRemembered() {
		GameObject parent = Cube("parent", Vector3.zero, Vector3.one);
		parent.GetComponent<MeshFilter>().sharedMesh = Box(new Vector3(2, 2, 2));
		GameObject child = Cube("child", Vector3.zero, Vector3.one, parent.transform);
		GameObject grandChild = Cube("grandChild", Vector3.zero, new Vector3(3, 3, 3), child.transform);
		MeshRenderer biggest = MeshUtil.getBiggestMesh(parent);
		// The grandchild's world volume is 27, from a scale of 3 on each axis. That beats the
		// parent's 8 (a size-2 mesh at scale one), so it is chosen even though it is two levels
		// deep.
		Assert.Same(grandChild.renderer, biggest);
		Assert.Equal(27f, MeshUtil.getVolume(biggest.bounds), 3);
		parent.transform.localScale = new Vector3(5, 5, 5);
		// After the parent is scaled, the same renderer instance is still returned.
		Assert.Same(biggest, MeshUtil.getBiggestMesh(parent));
	}

	[Fact]
	public void SizeAndMarkerPointsComeFromTheBiggestMesh() {
		GameObject box = Cube("box", new Vector3(0, 1, 0), new Vector3(2, 4, 6));
		Near(new Vector3(2, 4, 6), MeshUtil.getSize(box));
		Near(new Vector3(0, 1, 0), MeshUtil.getCenter(box));
		// The box is 4 high and centred at y 1, so its bottom is at 1 - 2 = -1 and its top at 3.
		// Front is the -z face, at half of depth 6.
		Near(new Vector3(0, -1, 0), MeshUtil.getBottom(box));
		Near(new Vector3(0, 3, 0), MeshUtil.getTop(box));
		Near(new Vector3(0, 1, -3), MeshUtil.getFront(box));
		box.transform.localScale = new Vector3(-2, 4, 6);
		// The negative x scale still gives a positive width of 2.
		Near(new Vector3(2, 4, 6), MeshUtil.getMeshSize(box.GetComponent<MeshFilter>()));
	}

	[Fact]
	public void SetRendererEnabledSwitchesTheWholeHierarchy() {
		GameObject parent = Cube("parent", Vector3.zero, Vector3.one);
		GameObject child = Cube("child", Vector3.zero, Vector3.one, parent.transform);
		MeshUtil.setRendererEnabled(parent, false);
		Assert.False(parent.renderer.enabled || child.renderer.enabled);
		MeshUtil.setRendererEnabled(parent, true);
		Assert.True(parent.renderer.enabled && child.renderer.enabled);
	}

	[Fact]
	public void CalcularAlturaObjetoBetweenObjectsAndDownToAType() {
		GameObject box = Cube("box", new Vector3(0, 5, 0), new Vector3(1, 2, 1));
		box.AddComponent<MeshCollider>();
		GameObject floor = Cube("floor", Vector3.zero, new Vector3(10, 1, 10));
		floor.AddComponent<MeshCollider>();
		// Each mode measures the same point on both objects. Superior: box top 6 minus floor top
		// 0.5 is 5.5. Centro: 5 minus 0 is 5. Inferior: 4 minus -0.5 is 4.5.
		Assert.Equal(5.5f, MeshUtil.calcularAlturaObjeto(box, floor, MeshUtil.ALTURA_OBJETO.Superior), 3);
		Assert.Equal(5f, MeshUtil.calcularAlturaObjeto(box, floor, MeshUtil.ALTURA_OBJETO.Centro), 3);
		Assert.Equal(4.5f, MeshUtil.calcularAlturaObjeto(box, floor, MeshUtil.ALTURA_OBJETO.Inferior), 3);
		// With a collider type, the chosen point of the box is measured down to the floor's top at
		// 0.5. The default is Centro: 5 - 0.5 = 4.5. Inferior gives 4 - 0.5 = 3.5, and Superior
		// gives 6 - 0.5 = 5.5.
		Assert.Equal(4.5f, MeshUtil.calcularAlturaObjeto(box, typeof(MeshCollider)), 3);
		Assert.Equal(3.5f, MeshUtil.calcularAlturaObjeto(box, typeof(MeshCollider), MeshUtil.ALTURA_OBJETO.Inferior), 3);
		Assert.Equal(5.5f, MeshUtil.calcularAlturaObjeto(box, typeof(MeshCollider), MeshUtil.ALTURA_OBJETO.Superior), 3);
	}

	[Fact]
	public void MetricsUtilPicksTheUnitAndItsFactor() {
		// 2 stays in metres and 0.5 becomes 50 cm. 0.005 falls to millimetres with a factor of
		// 1000, giving 5.
		Assert.Equal("2 m", MetricsUtil.getUnit(2));
		Assert.Equal("50 cm", MetricsUtil.getUnit(0.5f));
		Assert.Equal("mm", MetricsUtil.getUnitName(0.005f));
		Assert.Equal(5f, MetricsUtil.getUnitValue(0.005f), 3);
		// 0.0005 stays in millimetres, the smallest unit, so the value can drop below one.
		Assert.Equal(0.5f, MetricsUtil.getUnitValue(0.0005f), 3);
		// The value is rounded to two decimals.
		Assert.Equal(1.24f, MetricsUtil.roundValue(1.236f));
	}

	[Fact]
	public void CollidersAreAddedToMeshesWithoutOneAndRemoved() {
		GameObject root = Cube("root", Vector3.zero, Vector3.one);
		GameObject mesh = Cube("mesh", Vector3.zero, Vector3.one, root.transform);
		GameObject empty = new GameObject("empty");
		empty.transform.parent = mesh.transform;
		Cube("trigger", Vector3.zero, Vector3.one, root.transform).AddComponent<Collider>().isTrigger = true;
		PhysicsUtil.createColliderRecur(root, typeof(MeshCollider));
		// Three colliders remain in the hierarchy, but only two are MeshColliders. Root and mesh
		// gain one; trigger keeps its existing collider and gets no second; empty, which has no
		// mesh, gets none.
		Assert.Equal(3, root.GetComponentsInChildren<Collider>().Length);
		Assert.Equal(2, root.GetComponentsInChildren<MeshCollider>().Length);
		Assert.Null(empty.GetComponent<Collider>());
		PhysicsUtil.removeColliderRecur(root);
		// Removal strips every collider, including the trigger's own.
		Assert.Empty(root.GetComponentsInChildren<Collider>());
	}

	[Fact]
	public void GenerarFisicasEscenarioSkipsPlayerRoots() {
		GameObject wall = Cube("wall", Vector3.zero, Vector3.one);
		GameObject player = new GameObject("player") { tag = "Player" };
		GameObject body = Cube("body", Vector3.zero, Vector3.one, player.transform);
		PhysicsUtil.generarFisicasEscenario();
		Assert.NotNull(wall.GetComponent<MeshCollider>());
		// The whole scene is covered, except hierarchies under a root tagged Player.
		Assert.Null(body.GetComponent<Collider>());
	}

	[Fact]
	public void OverlapFindsTheCollidersThatTouchTheObject() {
		GameObject box = Cube("box", Vector3.zero, new Vector3(2, 2, 2));
		GameObject near = Cube("near", new Vector3(1.2f, 0, 0), Vector3.one);
		near.AddComponent<MeshCollider>();
		Cube("far", new Vector3(3, 0, 0), Vector3.one).AddComponent<MeshCollider>();
		// Box spans x -1..1 and near spans 0.7..1.7, so they overlap. Far spans 2.5..3.5 and is
		// not reported. The box has no collider, so it does not report itself.
		Assert.Equal(new Collider[] { near.GetComponent<Collider>() }, PhysicsUtil.getObstaculosEditorOverlap(box));
		// A flat quad gives spheres of radius zero.
		GameObject quad = Cube("quad", new Vector3(1.2f, 0, 0), new Vector3(0.6f, 0, 0.6f));
		Assert.Equal(new Collider[] { near.GetComponent<Collider>() }, PhysicsUtil.getObstaculosEditorOverlap(quad));
	}

	[Fact]
	public void OverlapLeavesOutTriggersAndChildrenAndIsNullWhenNone() {
		GameObject box = Cube("box", Vector3.zero, new Vector3(2, 2, 2));
		Cube("trigger", new Vector3(-1.2f, 0, 0), Vector3.one).AddComponent<MeshCollider>().isTrigger = true;
		Cube("child", new Vector3(0, 1.2f, 0), Vector3.one, box.transform).AddComponent<MeshCollider>();
		// Triggers and the object's own children are left out. An empty result comes back as null,
		// not as an empty array.
		Assert.Null(PhysicsUtil.getObstaculosEditorOverlap(box));
	}

	[Fact]
	public void SphereCastFindsWhatTheSweptSpheresMeet() {
		GameObject box = Cube("box", Vector3.zero, new Vector3(2, 2, 4));
		GameObject back = Cube("back", new Vector3(0, 0, -2), Vector3.one);
		back.AddComponent<MeshCollider>();
		Cube("aside", new Vector3(4, 0, 0), Vector3.one).AddComponent<MeshCollider>();
		RaycastHit[] hits = PhysicsUtil.getObstaculosEditorSphereCast(box);
		// Several spheres can strike the same collider, so hits are reduced with Distinct. Aside,
		// centred at x 4, is outside the swept area.
		Assert.Equal(new Collider[] { back.GetComponent<Collider>() }, hits.Select(h => h.collider).Distinct());
		Assert.Equal(1.5f, hits[0].distance, 3);
		// An upright quad gives spheres of radius zero.
		GameObject wall = Cube("wall", Vector3.zero, new Vector3(0, 0.6f, 4));
		Assert.Equal(new Collider[] { back.GetComponent<Collider>() }, PhysicsUtil.getObstaculosEditorSphereCast(wall).Select(h => h.collider).Distinct());
		// Turned about y, the casts still run along the world box.
		GameObject turned = Cube("turned", new Vector3(0, 0, 10), new Vector3(2, 2, 4));
		turned.transform.localEulerAngles = new Vector3(0, 90, 0);
		GameObject beside = Cube("beside", new Vector3(2.4f, 0, 10), Vector3.one);
		beside.AddComponent<MeshCollider>();
		// The 90-degree turn swaps the world extents, making the box 4 wide in x. Beside, spanning
		// x 1.9..2.9, is met, and this time without Distinct, as a single hit.
		Assert.Equal(new Collider[] { beside.GetComponent<Collider>() }, PhysicsUtil.getObstaculosEditorSphereCast(turned).Select(h => h.collider));
	}

	[Fact]
	public void ToolsPathFindsTheSolroRenFolderUnderAssets() {
		string assets = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Assets");
		Directory.CreateDirectory(Path.Combine(assets, "Editor"));
		Application.dataPath = assets;
		// Assets holds only an Editor folder without SolroRen, so no path is found.
		Assert.Null(SolroRenLocation.toolsPath);
		Directory.CreateDirectory(Path.Combine(assets, "Editor", "SolroRen"));
		// The result is relative to the project, starting at Assets and using forward slashes.
		Assert.Equal("Assets/Editor/SolroRen", SolroRenLocation.toolsPath);
		// Deletes the random temp folder that contains Assets.
		Directory.Delete(Path.GetDirectoryName(assets), true);
	}
}
