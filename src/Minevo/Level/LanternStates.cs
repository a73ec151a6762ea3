/*
 * Per-state components of a lantern, switched among by index through a LanternState controller. In
 * Awake each state finds the nearest Lantern at or above itself, and the LanternAnimation and
 * LanternState on its own GameObject. Off and TurnOn only start their animation on entry. TurnOff
 * and Flash also attach a handler to the skeleton's Complete event on entry and detach it on exit.
 * Because of that handler, Flash moves on to TurnOff by itself, and TurnOff moves on to Off.
 */
using UnityEngine;

namespace Minevo.Level {
	#region State Base
	public abstract class LanternState_Base : MonoBehaviour {
		/// <summary>
		/// Never saved with the scene; these fields are found again in each Awake and are null
		/// before it runs.
		/// </summary>
		[System.NonSerialized] public Lantern controller;

		[System.NonSerialized] public LanternAnimation anim;

		[System.NonSerialized] public LanternState stateController;

		#region Unity Methods
		void Awake() {
			controller = GetComponentInParent<Lantern>();
			anim = GetComponent<LanternAnimation>();
			stateController = GetComponent<LanternState>();
		}
		#endregion

		#region Default
		public virtual void OnEnter(int prev) {

		}

		public virtual void OnUpdate() {

		}

		public virtual void OnPause() {

		}

		public virtual void OnResume() {

		}

		public virtual bool CanChangeNext(int next) {
			return true;
		}

		public virtual void OnExit(int next) {

		}

		public virtual void Reset() {

		}
		#endregion

	}
	#endregion

	#region State_Off
	public class LanternState_Off : LanternState_Base {
		#region Method
		public override void OnEnter(int prev) {
			anim.PlayAnimation(LanternAnimIndex.Off, true);
		}
		#endregion
	}
	#endregion

	#region State_TurnOn
	public class LanternState_TurnOn : LanternState_Base {
		#region Method
		/// <summary>
		/// Plays once and holds the lit last frame.
		/// </summary>
		public override void OnEnter(int prev) {
			anim.PlayAnimation(LanternAnimIndex.TurnOn, false);
		}
		#endregion
	}
	#endregion

	#region State_TurnOff
	public class LanternState_TurnOff : LanternState_Base {
		#region Method
		public override void OnEnter(int prev) {
			anim.PlayAnimation(LanternAnimIndex.TurnOff, false);
			// OnExit removes this handler. If it stayed attached, the end of any later animation
			// on the same skeleton would call ChangeState again.
			anim.sAnim.state.Complete += ToNext;
		}

		void ToNext(Spine.TrackEntry track) {
			stateController.ChangeState((int)LanternState.Index.Off);
		}

		public override void OnExit(int next) {
			anim.sAnim.state.Complete -= ToNext;
		}
		#endregion
	}
	#endregion

	#region State_Flash
	public class LanternState_Flash : LanternState_Base {
		#region Method
		public override void OnEnter(int prev) {
			anim.PlayAnimation(LanternAnimIndex.Flash, false);
			anim.sAnim.state.Complete += ToNext;
		}

		void ToNext(Spine.TrackEntry track) {
			stateController.ChangeState((int)LanternState.Index.TurnOff);
		}

		public override void OnExit(int next) {
			anim.sAnim.state.Complete -= ToNext;
		}
		#endregion
	}
	#endregion
}
