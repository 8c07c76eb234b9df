// Stand-in for Behavior Designer (BehaviorDesigner.Runtime), not Behavior Designer itself: the
// manager only keeps, for each PlayMaker FSM, the status of the task that waits on it.
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using HutongGames.PlayMaker;

namespace BehaviorDesigner.Runtime.Tasks {
	public enum TaskStatus { Inactive, Failure, Success, Running }
}

namespace BehaviorDesigner.Runtime {
	public class BehaviorManager {
		public static BehaviorManager instance = new BehaviorManager();
		public readonly Dictionary<Fsm, TaskStatus> playMakerStatus = new Dictionary<Fsm, TaskStatus>();
	}

	public static class BehaviorManager_PlayMaker {
		public static void PlayMakerFinished(BehaviorManager behaviorManager, Fsm fsm, TaskStatus status) {
			behaviorManager.playMakerStatus[fsm] = status;
		}
	}
}
