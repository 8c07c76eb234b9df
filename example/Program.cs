// Does the host's part that Unity does in the game: builds a small scene on the stand-ins,
// starts it, runs frames, sends the scripts their messages and calls the SolroRen library.
using System;
using System.IO;
using System.Linq;
using BehaviorDesigner.Runtime;
using HutongGames.PlayMaker.Action;
using SolroRen;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Builds a box: its two vertices make Mesh.bounds the cube from -0.5 to 0.5, which TransformPoint
/// scales and moves. So the floor spans x -5 to 5, y -1.5 to -0.5 and z 0 to 10, and the ball spans
/// y -0.5 to 0.5 and z 4.5 to 5.5.
/// </summary>
static class Program {
	static GameObject Cube(string name, Vector3 position, Vector3 scale) {
		GameObject go = new GameObject(name);
		go.transform.localPosition = position;
		go.transform.localScale = scale;
		go.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { new Vector3(-0.5f, -0.5f, -0.5f), new Vector3(0.5f, 0.5f, 0.5f) } };
		go.AddComponent<MeshRenderer>();
		return go;
	}

	static void Frames(int count) {
		// Every frame of every call lasts 0.05 s, so Frames(10) gives the scripts half a second of
		// time.
		Time.deltaTime = 0.05f;
		for (int i = 0; i < count; i++) {
			// Iterates a copy because an Update can add GameObjects, as LeanTween.rotateY does
			// with its first tween, and changing a List during a foreach over it throws. An object
			// made during a frame gets its first Update on the next frame.
			foreach (GameObject go in Object.scene.ToArray()) go.SendMessage("Update");
		}
	}

	static void Main() {
		// The MainCamera tag is what lets Camera.main find this object.
		GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		MouseLook look = cam.AddComponent<MouseLook>();
		GameObject floor = Cube("floor", new Vector3(0, -1, 5), new Vector3(10, 1, 10));
		GameObject ball = Cube("ball", new Vector3(0, 0, 5), Vector3.one);
		ball.tag = "Pelota";
		PlayMakerFSM ballFsm = ball.AddComponent<PlayMakerFSM>();
		CustomHomeSwitchRotateY home = new GameObject("home").AddComponent<CustomHomeSwitchRotateY>();
		home.catStatesFSM = home.gameObject.AddComponent<PlayMakerFSM>();
		home.touchCoord = home.gameObject.AddComponent<TextMesh>();
		GameObject lamp = Cube("lamp", new Vector3(3, 0, 5), Vector3.one);
		// Starts switched off so that the later printout shows whether a script turned it back on.
		lamp.renderer.enabled = false;
		lamp.AddComponent<AutoEnableRenderer>();
		Rotation rotation = new GameObject("rotation").AddComponent<Rotation>();
		ParticleFX01.Rotating rotating = new GameObject("fx").AddComponent<ParticleFX01.Rotating>();
		rotating.rotationSpeed = new Vector3(0, 0, 90);
		Scales scales = new GameObject("scales").AddComponent<Scales>();
		ScrollUV scroll = Cube("screen", new Vector3(-3, 0, 5), Vector3.one).AddComponent<ScrollUV>();

		PhysicsUtil.generarFisicasEscenario();
		// Start goes to a copy of the scene once, after every object has been built.
		foreach (GameObject go in Object.scene.ToArray()) go.SendMessage("Start");
		// Input.GetAxis returns these values on every frame until they change; the second frame
		// sends the opposite values.
		Input.axes["Mouse X"] = 1;
		Input.axes["Mouse Y"] = 0.5f;
		Frames(1);
		Console.WriteLine("camera angles after the mouse: " + look.transform.localEulerAngles);
		Input.axes["Mouse X"] = -1;
		Input.axes["Mouse Y"] = -0.5f;
		Frames(1);
		// Cleared so that later frames read 0 from every axis.
		Input.axes.Clear();
		Console.WriteLine("camera angles after the mouse back: " + look.transform.localEulerAngles);
		Console.WriteLine("lamp renderer enabled: " + lamp.renderer.enabled);

		// SendMessage passes the string as the one argument of any script method with that name
		// that takes a parameter.
		home.gameObject.SendMessage("SetCamOffset", "1");
		Frames(10);
		Console.WriteLine("home Y angle after SetCamOffset 1: " + home.transform.localEulerAngles.y);
		home.gameObject.SendMessage("SetSimulateCamOffset", "LEFT");
		Frames(10);
		Console.WriteLine("home Y angle after LEFT: " + home.transform.localEulerAngles.y);
		home.gameObject.SendMessage("SetSimulateCamOffset", "RIGHT");
		Frames(10);
		Console.WriteLine("home Y angle after RIGHT: " + home.transform.localEulerAngles.y);
		Console.WriteLine("rotation angles: " + rotation.transform.localEulerAngles + ", fx angles: " + rotating.transform.localEulerAngles);
		Console.WriteLine("scale: " + scales.transform.localScale + ", texture offset: " + scroll.renderer.material.mainTextureOffset);

		// The centre pixel of the 640×480 screen: from the camera at the origin, facing +z, the
		// ray runs straight toward the ball's front face at z 4.5.
		home.gameObject.SendMessage("SendTouchXY", "320,240");
		Console.WriteLine("ball FSM last event: " + ballFsm.Fsm.LastEventName);
		home.gameObject.SendMessage("SendTouchXY", "320,470");
		Console.WriteLine("home FSM last event: " + home.catStatesFSM.Fsm.LastEventName
			+ ", capturePosition: " + home.catStatesFSM.FsmVariables.GetFsmVector3("capturePosition").Value
			+ ", touchCoord: " + home.touchCoord.text);

		// Fsm is the key under which the status is stored, so it is set before OnEnter. Reset
		// comes before the assignment to success so that it does not undo it.
		ResumeBehaviorTree action = new ResumeBehaviorTree { Fsm = home.catStatesFSM.Fsm };
		action.Reset();
		action.success = true;
		action.OnEnter();
		// The indexer throws KeyNotFoundException if OnEnter recorded nothing for this Fsm.
		Console.WriteLine("behavior manager status for the home FSM: " + BehaviorManager.instance.playMakerStatus[action.Fsm]);

		Console.WriteLine("ball size: " + MeshUtil.getSize(ball) + ", center: " + MeshUtil.getCenter(ball));
		Console.WriteLine("ball height over the floor: " + MeshUtil.calcularAlturaObjeto(ball, floor, MeshUtil.ALTURA_OBJETO.Inferior));
		Collider[] obstacles = PhysicsUtil.getObstaculosEditorOverlap(floor);
		Console.WriteLine("obstacles touching the floor: " + (obstacles == null ? "none" : string.Join(", ", obstacles.Select(c => c.gameObject.name))));
		Console.WriteLine("0.005 is " + MetricsUtil.getUnit(0.005f) + "; " + EnumUtil.getLenght(typeof(MetricsUtil.METRICS))
			+ " units, the second " + EnumUtil.getElementAtIndex(typeof(MetricsUtil.METRICS), 1));
		GameObject child = GameObjectUtil.createChildGameObject(ball);
		Console.WriteLine("new child of the ball at " + child.transform.position + ", is child: " + GameObjectUtil.isChild(child.transform, ball.transform));
		// The point (10,10), counted from the top left, lies inside any button laid at (0,0) whose
		// width and height both exceed 10.
		Event.current = new Event { mousePosition = new Vector2(10, 10) };
		Console.WriteLine("panel button clicked: " + GUITools.panelButton(new GUIContent("Medir"), 100, 20));
		// Set before toolsPath is read; GetFullPath resolves src against the current directory.
		Application.dataPath = Path.GetFullPath("src");
		Console.WriteLine("SolroRen tools path: " + SolroRenLocation.toolsPath);
	}
}
