// Stand-in for PlayMaker (HutongGames.PlayMaker and PlayMakerFSM), not PlayMaker itself: only
// what src/ calls. An FSM records the last event sent to it instead of running states.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker {
	public sealed class ActionCategoryAttribute : Attribute {
		public ActionCategoryAttribute(string category) { }
	}

	public sealed class TooltipAttribute : Attribute {
		public TooltipAttribute(string text) { }
	}

	public sealed class RequiredFieldAttribute : Attribute {
	}

	public class FsmBool {
		public bool Value;

		public static implicit operator FsmBool(bool value) {
			return new FsmBool { Value = value };
		}
	}

	public class FsmVector3 {
		public Vector3 Value;
	}

	public class Fsm {
		public string LastEventName { get; internal set; }
	}

	public class FsmVariables {
		private readonly Dictionary<string, FsmVector3> vector3Variables = new Dictionary<string, FsmVector3>();

		public FsmVector3 GetFsmVector3(string name) {
			FsmVector3 variable;
			if (!vector3Variables.TryGetValue(name, out variable)) vector3Variables[name] = variable = new FsmVector3();
			return variable;
		}
	}

	public abstract class FsmStateAction {
		/// <summary>Set by the FSM that runs the action.</summary>
		public Fsm Fsm { get; set; }
		public bool Finished { get; private set; }

		public virtual void Reset() { }
		public virtual void OnEnter() { }

		public void Finish() {
			Finished = true;
		}
	}
}

public class PlayMakerFSM : MonoBehaviour {
	public readonly HutongGames.PlayMaker.Fsm Fsm = new HutongGames.PlayMaker.Fsm();
	public readonly HutongGames.PlayMaker.FsmVariables FsmVariables = new HutongGames.PlayMaker.FsmVariables();

	public void SendEvent(string eventName) {
		Fsm.LastEventName = eventName;
	}

	private void OnMouseDown() {
		SendEvent("MOUSE DOWN");
	}
}
