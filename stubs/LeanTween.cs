// Stand-in for LeanTween, not LeanTween itself: rotateY only, linear, driven by the host's
// frames through the Update of a LeanTween component that the first tween puts in the scene.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr {
	private readonly GameObject target;
	private readonly float from, to, time;
	private float elapsed;
	private Action onComplete;
	internal List<LTDescr> running;

	internal LTDescr(GameObject target, float to, float time) {
		this.target = target;
		from = target.transform.localEulerAngles.y;
		this.to = to;
		this.time = time;
	}

	public LTDescr setOnComplete(Action onComplete) {
		this.onComplete = onComplete;
		return this;
	}

	/// <summary>Stops the tween; onComplete does not run.</summary>
	public void cancel() {
		running.Remove(this);
	}

	internal void Step(float deltaTime) {
		elapsed += deltaTime;
		float done = time <= 0 ? 1 : Math.Min(elapsed / time, 1);
		Vector3 angles = target.transform.localEulerAngles;
		target.transform.localEulerAngles = new Vector3(angles.x, done < 1 ? from + (to - from) * done : to, angles.z);
		if (done >= 1) {
			cancel();
			if (onComplete != null) onComplete();
		}
	}
}

public class LeanTween : MonoBehaviour {
	private readonly List<LTDescr> tweens = new List<LTDescr>();

	public static LTDescr rotateY(GameObject gameObject, float to, float time) {
		UnityEngine.Object[] found = FindObjectsOfType(typeof(LeanTween));
		LeanTween tweener = found.Length > 0 ? (LeanTween)found[0]
			: new GameObject("~LeanTween").AddComponent<LeanTween>();
		LTDescr tween = new LTDescr(gameObject, to, time) { running = tweener.tweens };
		tweener.tweens.Add(tween);
		return tween;
	}

	private void Update() {
		foreach (LTDescr tween in tweens.ToArray()) tween.Step(Time.deltaTime);
	}
}
