/*
 * Runs one StateBase at a time out of stateList, which the subclass fills in its Awake so that the
 * list is ready before Start. Start enters element 0 with a previous index of -1, then routes
 * every frame's Update to whichever state is current at that moment. Unless forced, ChangeState
 * first asks the current state whether it may leave. It then exits and disables that state, and
 * enables the new state before entering it with the old index.
 */
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using UniRx.Triggers;

namespace Minevo.Common {
	public abstract class StateControllerBase : MonoBehaviour {
		public StateBase currentState;
		public int currentIndex = 0;

		/// <summary>
		/// Positions must match the subclass's Index enum.
		/// </summary>
		protected List<StateBase> stateList = new List<StateBase>();

		/// <summary>
		/// Called by the subclass from its own Awake.
		/// </summary>
		protected abstract void InitializeStateList();

		void Start() {
			currentState = stateList[0];
			currentState.OnEnter(-1);

			this.UpdateAsObservable().Subscribe(_ => currentState.OnUpdate());
		}

		public void ChangeState(int next, bool isForce = false) {
			if(!isForce && !currentState.CanChangeNext(next)) return;

			currentState.OnExit(next);
			currentState.enabled = false;

			currentState = stateList[next];

			int before = currentIndex;
			currentIndex = next;

			currentState.enabled = true;

			currentState.OnEnter(before);
		}

		public void Pause() {
			currentState.Pause();
		}

		public void Resume() {
			currentState.Resume();
		}
	}
}
