/*
 * xUnit facts that build small scenes on the engine classes under stubs, drive the scripts with
 * Start and Update through the Scene base, and check what those scripts leave behind: angles,
 * scales, texture offsets, FSM events and behavior statuses. Frames is called with a frame count
 * and a frame length, and each expected value is worked out from the time that elapses. The scene
 * list, Input.axes and BehaviorManager.instance are static members that the facts write into.
 * TouchScene builds the camera, ball and floor that the touch facts need before StartAll.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using HutongGames.PlayMaker.Action;
using UnityEngine;
using Xunit;

public class ScriptTests : Scene {
	/// <summary>
	/// StartAll runs before the object is returned, so every fact sends its messages to an object
	/// that is already past Start.
	/// </summary>
	private static CustomHomeSwitchRotateY Home() {
		CustomHomeSwitchRotateY home = new GameObject("home").AddComponent<CustomHomeSwitchRotateY>();
		StartAll();
		return home;
	}

	private static float AngleY(Component c) {
		return c.transform.localEulerAngles.y;
	}

	[Fact]
	public void AutoEnableRendererSwitchesOnItsOwnRendererOnly() {
		GameObject go = Cube("a", Vector3.zero, Vector3.one);
		GameObject child = Cube("child", Vector3.zero, Vector3.one, go.transform);
		go.renderer.enabled = false;
		child.renderer.enabled = false;
		go.AddComponent<AutoEnableRenderer>();
		StartAll();
		Assert.True(go.renderer.enabled);
		Assert.False(child.renderer.enabled);
	}

	[Fact]
	public void SetCamOffsetTweensTheAngleInTiempoRotacion() {
		CustomHomeSwitchRotateY home = Home();
		home.gameObject.SendMessage("SetCamOffset", "0.5");
		Frames(5, 0.05f);
		// Five frames of 0.05 s make 0.25 s. An offset of 0.5 aims at 45°, and the assertions
		// expect halfway, 22.5°, at that time, then 45° after ten frames.
		Assert.Equal(22.5f, AngleY(home), 2);
		Frames(5, 0.05f);
		Assert.Equal(45f, AngleY(home), 2);
	}

	[Fact]
	public void SetCamOffsetClampsReadsGarbageAsZeroAndCancelsTheRunningTween() {
		CustomHomeSwitchRotateY home = Home();
		// The fact expects -1 to be held to 0 and 2 to 90°, since an offset of 1 is 90°, and
		// expects abc to read as 0.
		home.SetCamOffset("-1");
		Frames(10, 0.05f);
		Assert.Equal(0f, AngleY(home), 2);
		home.SetCamOffset("2");
		Frames(10, 0.05f);
		Assert.Equal(90f, AngleY(home), 2);
		home.SetCamOffset("abc");
		Frames(10, 0.05f);
		Assert.Equal(0f, AngleY(home), 2);
		home.SetCamOffset("1");
		Frames(5, 0.05f);
		// With the first tween to 90° half done, a 0.1 s tween to 0 must end at 0. If the earlier
		// tween kept running, it would pull the angle back toward 90°.
		home.tiempoRotacion = 0.1f;
		home.SetCamOffset("0");
		Frames(10, 0.05f);
		Assert.Equal(0f, AngleY(home), 2);
	}

	[Fact]
	public void SetSimulateCamOffsetStepsByTheLastJump() {
		CustomHomeSwitchRotateY home = Home();
		home.SetCamOffset("1");
		// No frame runs between the two calls, so the angle still reads 0 when LEFT arrives; ten
		// frames later the fact expects 45°.
		home.gameObject.SendMessage("SetSimulateCamOffset", "LEFT");
		Frames(10, 0.05f);
		Assert.Equal(45f, AngleY(home), 2);
		// UP is not a left or right step, so the angle is expected to stay at 45°.
		home.SetSimulateCamOffset("UP");
		Frames(10, 0.05f);
		Assert.Equal(45f, AngleY(home), 2);
	}

	[Fact]
	public void SwipeStepIsAtLeastATenth() {
		CustomHomeSwitchRotateY home = Home();
		// An offset of 0.55 is 49.5°. RIGHT is expected to land on 58.5°, which is 0.65 × 90, a
		// step of 0.1.
		home.SetCamOffset("0.55");
		home.SetSimulateCamOffset("RIGHT");
		Frames(10, 0.05f);
		Assert.Equal(58.5f, AngleY(home), 2);
	}

	/// <summary>
	/// The ball's box faces the camera at z equal to ballDistance − 0.5, and the floor box spans y
	/// -1.5 to -0.5 and z 0 to 10. Both get a MeshCollider, because Physics only looks at
	/// GameObjects that carry a Collider.
	/// </summary>
	private static CustomHomeSwitchRotateY TouchScene(out PlayMakerFSM ballFsm, float ballDistance) {
		GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		GameObject ball = Cube("ball", new Vector3(0, 0, ballDistance), Vector3.one);
		ball.tag = "Pelota";
		ball.AddComponent<MeshCollider>();
		ballFsm = ball.AddComponent<PlayMakerFSM>();
		Cube("floor", new Vector3(0, -1, 5), new Vector3(10, 1, 10)).AddComponent<MeshCollider>();
		CustomHomeSwitchRotateY home = new GameObject("home").AddComponent<CustomHomeSwitchRotateY>();
		home.catStatesFSM = home.gameObject.AddComponent<PlayMakerFSM>();
		home.touchCoord = home.gameObject.AddComponent<TextMesh>();
		StartAll();
		return home;
	}

	[Fact]
	public void SendTouchXYTouchesTheBallOrCapturesThePosition() {
		PlayMakerFSM ballFsm;
		CustomHomeSwitchRotateY home = TouchScene(out ballFsm, 5);
		// The centre pixel gives a ray along +z from the origin, which enters the ball at distance
		// 4.5.
		home.gameObject.SendMessage("SendTouchXY", "320,240");
		Assert.Equal("MOUSE DOWN", ballFsm.Fsm.LastEventName);
		Assert.Null(home.catStatesFSM.Fsm.LastEventName);

		home.gameObject.SendMessage("SendTouchXY", "320,470");
		// 470 comes back as 10, that is 480 − 470. Traced through ScreenPointToRay with a 60°
		// field of view, a ray through row 10 from the bottom has y/z ≈ -0.553. It meets the floor
		// top, y = -0.5, at z ≈ 0.90, inside the checked range of 0.5 to 1.5.
		Assert.Equal("(320,10)", home.touchCoord.text);
		Near(new Vector3(320, 10, 0), CustomHomeSwitchRotateY.lastTouchPos);
		Assert.Equal("CAPTURE_POSITION", home.catStatesFSM.Fsm.LastEventName);
		Vector3 captured = home.catStatesFSM.FsmVariables.GetFsmVector3("capturePosition").Value;
		Assert.Equal(-0.5f, captured.y, 3);
		Assert.InRange(captured.z, 0.5f, 1.5f);
	}

	[Fact]
	public void TouchBeyondTenUnitsIsIgnored() {
		PlayMakerFSM ballFsm;
		// The ball's face is now at 19.5, and the level centre ray passes above the floor top at
		// -0.5, so neither FSM is expected to receive an event.
		CustomHomeSwitchRotateY home = TouchScene(out ballFsm, 20);
		home.gameObject.SendMessage("SendTouchXY", "320,240");
		Assert.Null(ballFsm.Fsm.LastEventName);
		Assert.Null(home.catStatesFSM.Fsm.LastEventName);
	}

	[Fact]
	public void ResumeBehaviorTreeReportsTheFsmResult() {
		PlayMakerFSM fsm = new GameObject("fsm").AddComponent<PlayMakerFSM>();
		ResumeBehaviorTree action = new ResumeBehaviorTree { Fsm = fsm.Fsm };
		action.Reset();
		// Reset leaves success false, which OnEnter reports as Failure; once success is true, it
		// reports Success and finishes the action.
		Assert.False(action.success.Value);
		action.OnEnter();
		Assert.Equal(TaskStatus.Failure, BehaviorManager.instance.playMakerStatus[fsm.Fsm]);
		action.success = true;
		action.OnEnter();
		Assert.Equal(TaskStatus.Success, BehaviorManager.instance.playMakerStatus[fsm.Fsm]);
		Assert.True(action.Finished);
	}

	private static MouseLook Look(MouseLook.RotationAxes axes) {
		MouseLook look = new GameObject("cam").AddComponent<MouseLook>();
		look.axes = axes;
		return look;
	}

	[Fact]
	public void MouseLookTurnsWithTheMouseAndFreezesTheRigidbody() {
		MouseLook look = Look(MouseLook.RotationAxes.MouseXAndY);
		Rigidbody body = look.gameObject.AddComponent<Rigidbody>();
		StartAll();
		Assert.True(body.freezeRotation);
		Input.axes["Mouse X"] = 1;
		Input.axes["Mouse Y"] = 10;
		Frames(1, 0.02f);
		// Mouse X of 1 turns the yaw by 15°, and Mouse Y of 10 turns the pitch by -60°, which
		// eulerAngles wraps to 300. The 0.02 s frame scales neither.
		Near(new Vector3(300, 15, 0), look.transform.localEulerAngles);
	}

	[Fact]
	public void MouseLookSingleAxisModesTurnOneAxis() {
		MouseLook yaw = Look(MouseLook.RotationAxes.MouseX);
		MouseLook pitch = Look(MouseLook.RotationAxes.MouseY);
		pitch.transform.localEulerAngles = new Vector3(0, 30, 0);
		Input.axes["Mouse X"] = 1;
		Input.axes["Mouse Y"] = -10;
		Frames(1, 0.02f);
		Near(new Vector3(0, 15, 0), yaw.transform.localEulerAngles);
		// Yaw mode adds 15° to y only. Pitch mode turns -10 into +60° on x and keeps the 30° yaw
		// set before.
		Near(new Vector3(60, 30, 0), pitch.transform.localEulerAngles);
	}

	[Fact]
	public void RotatingTurnsInItsSpaceAndByForcedTime() {
		ParticleFX01.Rotating rotating = new GameObject("fx").AddComponent<ParticleFX01.Rotating>();
		rotating.transform.localEulerAngles = new Vector3(0, 0, 90);
		rotating.rotationSpeed = new Vector3(0, 90, 0);
		rotating.relativeTo = Space.World;
		Frames(1, 0.5f);
		// With z already at 90, a world-space turn of 90°/s × 0.5 s = 45° about world y shows as y
		// 45 with z kept, because Euler applies y last. ForcedRotation(0.5) then adds the same
		// 45°.
		Near(new Vector3(0, 45, 90), rotating.transform.localEulerAngles);
		rotating.ForcedRotation(0.5f);
		Near(new Vector3(0, 90, 90), rotating.transform.localEulerAngles);
	}

	[Fact]
	public void RotationTurnsBySpeedPerSecond() {
		Rotation rotation = new GameObject("r").AddComponent<Rotation>();
		rotation.speed = 30;
		Frames(2, 0.5f);
		// Two frames of 0.5 s make one second at 30° per second.
		Near(new Vector3(0, 30, 0), rotation.transform.localEulerAngles);
	}

	[Fact]
	public void ScalesGrowsUntilTheCapThenSnapsBack() {
		Scales scales = new GameObject("s").AddComponent<Scales>();
		scales.transform.localScale = new Vector3(1, 2, 1);
		StartAll();
		Frames(3, 0.5f);
		// Three half-second frames add 1 to each axis per frame, taking (1,2,1) to (4,5,4). The
		// fourth frame brings back the scale the object had at StartAll.
		Near(new Vector3(4, 5, 4), scales.transform.localScale);
		Frames(1, 0.5f);
		Near(new Vector3(1, 2, 1), scales.transform.localScale);
	}

	[Fact]
	public void ScrollUVMovesTheTextureOffset() {
		ScrollUV scroll = Cube("uv", Vector3.zero, Vector3.one).AddComponent<ScrollUV>();
		scroll.direction = new Vector2(1, 2);
		Frames(2, 0.25f);
		// Two frames of 0.25 s move the offset by direction × 0.5, which is (0.5, 1).
		Assert.Equal(0.5f, scroll.renderer.material.mainTextureOffset.x, 3);
		Assert.Equal(1f, scroll.renderer.material.mainTextureOffset.y, 3);
	}
}
