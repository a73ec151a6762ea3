/*
 * Holds four lantern state components, added in Awake in the same order as Index so that an Index
 * value cast to int selects its state. Start enters Off and forwards every frame's update to
 * whichever state is current.
 */
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using UniRx.Triggers;

namespace Minevo.Level {
	public class LanternState : MonoBehaviour {
		[System.NonSerialized] public Lantern controller;
		[System.NonSerialized] public LanternAnimation anim;
		public LanternState_Base currentState;
		public int currentIndex = 0;
		
		protected List<LanternState_Base> stateList = new List<LanternState_Base>();
		
		public enum Index {
			Off,
			TurnOn,
			TurnOff,
			Flash
		}
		
		void Awake () {
			controller = GetComponentInParent<Lantern>();
			anim = GetComponent<LanternAnimation>();
			InitializeStateList();
		}

		private void InitializeStateList() {
			stateList.Add(gameObject.AddComponent<LanternState_Off>());
			stateList.Add(gameObject.AddComponent<LanternState_TurnOn>());
			stateList.Add(gameObject.AddComponent<LanternState_TurnOff>());
			stateList.Add(gameObject.AddComponent<LanternState_Flash>());
		}
		
		void Start() {
			currentState = stateList[0];
			// Passes -1 as the previous index, since no state came before this one.
			currentState.OnEnter(-1);

			this.UpdateAsObservable().Subscribe(_ => currentState.OnUpdate());
		}
		
		/// <summary>
		/// Unless isForce is set, the current state can refuse the move. Otherwise it exits and is
		/// disabled, and the new state is enabled and entered with the old index, so Off to TurnOn
		/// calls OnEnter(0).
		/// </summary>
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
			currentState.OnPause();
		}
		
		public void Resume() {
			currentState.OnResume();
		}

		public void ResetState(int index) {
			stateList[index].Reset();
		}

		public void ResetAllStates() {
			foreach(var state in stateList) state.Reset();
		}
	}
}
