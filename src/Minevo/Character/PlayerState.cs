/*
 * Runs the player as a state machine. Start adds one component per state and enters the first,
 * Title, with prev -1. Each frame is forwarded to the current state's OnUpdate through a UniRx
 * update stream. ChangeState indexes the list with a PlayerStateIndex value cast to int, so the
 * order of the Add calls must match that enum. Unless forced, the current state must approve a
 * change; then OnExit gets the target, the new state is enabled, and OnEnter gets the previous
 * index. Death refuses every unforced change and schedules GameOver.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UniRx;
using UniRx.Triggers;

namespace Minevo.Character {
	public class PlayerStateController : MonoBehaviour {

		#region Variables
		[NonSerialized] public Player controller;

		[NonSerialized] public PlayerAnimation anim;

		public PlayerState_Base currentState;

		/// <summary>
		/// Starts at 0, matching stateList[0] chosen in Start; ChangeState passes it to OnEnter as
		/// the previous index.
		/// </summary>
		public int currentIndex;

		protected List<PlayerState_Base> stateList = new List<PlayerState_Base>();
		#endregion

		#region Unity Methods
		void Awake() {
			controller = GetComponentInParent<Player>();
			anim = GetComponent<PlayerAnimation>();
		}

		void Start() {
			InitializeStateList();
			// currentState stays null until this line, so ChangeState must not be called before
			// Start.
			currentState = stateList[0];
			currentState.OnEnter(-1);

			this.UpdateAsObservable().Subscribe(_ => {
				currentState.OnUpdate();
			});
		}
		#endregion

		#region State
		void InitializeStateList() {
			stateList.Add(gameObject.AddComponent<PlayerState_Title>());
			stateList.Add(gameObject.AddComponent<PlayerState_Standby>());
			stateList.Add(gameObject.AddComponent<PlayerState_Idle>());
			stateList.Add(gameObject.AddComponent<PlayerState_Jump>());
			stateList.Add(gameObject.AddComponent<PlayerState_Death>());
			stateList.Add(gameObject.AddComponent<PlayerState_Result>());
		}

		public void ChangeState(int next, bool isForce = false) {
			// A forced change skips CanChangeNext; OnReset uses this to leave Death, which
			// otherwise refuses every change.
			if(!isForce && !currentState.CanChangeNext(next)) return;

			currentState.OnExit(next);
			currentState.enabled = false;

			currentState = stateList[next];

			// The old index is saved before it is overwritten. With the list order, Standby (1) to
			// Idle (2) calls OnEnter(1), which Idle checks before starting its bob.
			int prev = currentIndex;
			currentIndex = next;

			currentState.enabled = true;
			currentState.OnEnter(prev);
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
			foreach(var state in stateList) {
				state.Reset();
			}
		}
		#endregion
		
	}

	#region State Base
	public abstract class PlayerState_Base : MonoBehaviour {
		[NonSerialized] public Player controller;

		[NonSerialized] public PlayerAnimation anim;

		[NonSerialized] public PlayerStateController stateController;

		#region Unity Methods
		/// <summary>
		/// State components are added onto the controller's own object, so GetComponent finds the
		/// animation and controller there.
		/// </summary>
		void Awake() {
			controller = GetComponentInParent<Player>();
			anim = GetComponent<PlayerAnimation>();
			stateController = GetComponent<PlayerStateController>();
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

	#region State_Death
	public class PlayerState_Death : PlayerState_Base {
		#region Method
		public override void OnEnter(int prev) {
			anim.ChangeBodyAnim(PlayerBodyAnimIndex.Death, false);
			// Hides the face; OnReset sets it back to white.
			anim.faceSprite.color = Color.clear;

			controller.isAlive = false;
			controller.tweens.KillAndRemove("floating");

			// Set before the events fire, so GameOver listeners reading MainPlay see this player's
			// side as the cause.
			SetGameOverState();

			EventDispatcher.Instance.CallEvent(EventList.Miss);
			// GameOver follows Miss after a 2 s delay.
			DOVirtual.DelayedCall(2f, () => {
				EventDispatcher.Instance.CallEvent(EventList.GameOver);
			}).Play();
		}

		public override bool CanChangeNext(int next) {
			return false;
		}
		#endregion

		#region Utility
		void SetGameOverState() {
			MainPlay.Instance.gameOverType = MainPlay.GameOverType.Player;
			MainPlay.Instance.gameOverSide = controller.side;
		}
		#endregion

	}
	#endregion

	#region State_Idle
	public class PlayerState_Idle : PlayerState_Base {
		#region Variables
		GameObject body;

		Tween floating;
		float bodyIdleMoveValue = 0.2f;
		float bodyIdleDuration = 0.75f;
		#endregion

		#region Unity Methods
		void Start() {
			body = anim.bodyAnim.gameObject;
		}
		#endregion

		#region Method
		public override void OnEnter(int prev) {
			controller.collision.enabled = true;

			if(prev == (int)PlayerStateIndex.Standby) {
				// Only entering from Standby starts the bob, after a random 0.2–0.7 s wait.
				// Returning from Jump therefore does not add a second loop.
				StartCoroutine(DelayedAnimation(UnityEngine.Random.Range(0.2f, 0.7f)));
			}
		}

		IEnumerator DelayedAnimation(float waitSeconds) {
			yield return new WaitForSeconds(waitSeconds);
			// With SetRelative the body rises 0.2 and then drops 0.2, each over 0.75 s, so every
			// 1.5 s loop ends where it began.
			Tween up = body.transform.DOLocalMoveY(bodyIdleMoveValue,
				bodyIdleDuration).SetRelative().SetEase(Ease.InOutQuad);
			Tween down = body.transform.DOLocalMoveY(-bodyIdleMoveValue,
				bodyIdleDuration).SetRelative().SetEase(Ease.InOutQuad);
			floating = DOTween.Sequence().Append(up).Append(down);
			floating.SetLoops(-1).Play();

			// Stored under the "floating" key so Death and Reset can kill it through
			// controller.tweens.
			controller.tweens.Add("floating", floating);
		}

		public override void OnExit(int next) {
			// Jump keeps collision on and the bob running, or still to start.
			if(next == (int)PlayerStateIndex.Jump) return;

			// Stops a pending DelayedAnimation, so the bob cannot start after the state has been
			// left.
			StopAllCoroutines();

			if(next == (int)PlayerStateIndex.Death) {
				controller.collision.enabled = false;
				floating.Kill();
				// Returns the body to its local origin, removing any offset the killed bob left
				// behind.
				body.transform.localPosition = Vector3.zero;
				return;
			}

			controller.collision.enabled = false;
			floating.Kill();
			body.transform.localPosition = Vector3.zero;
		}
		#endregion
	}
	#endregion
}
