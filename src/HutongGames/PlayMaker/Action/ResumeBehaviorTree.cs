/*
 * Reports this FSM's outcome to the shared behavior manager as a task status, then ends the action
 * as soon as the state is entered.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Action
{
    [ActionCategory("Behavior Designer")]
    [Tooltip("Resumes an already executing behavior tree.")]
    public class ResumeBehaviorTree : FsmStateAction
    {
        [Tooltip("Was the FSM a success?")]
        [RequiredField]
        public FsmBool success;

        public override void Reset()
        {
            // Defaults to reporting failure.
            success = false;
        }

        public override void OnEnter()
        {
            // A true flag is sent as TaskStatus.Success and false as Failure, along with the
            // running Fsm.
            BehaviorDesigner.Runtime.BehaviorManager_PlayMaker.PlayMakerFinished(BehaviorDesigner.Runtime.BehaviorManager.instance, Fsm, success.Value ? BehaviorDesigner.Runtime.Tasks.TaskStatus.Success : BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure);
            Finish();
        }
    }
}
