/*
 * Connects dispatcher events and CharacterID player-data changes to the player's components. Awake
 * looks up the Player, animation, state controller and collision; Start then subscribes the
 * handlers. Handlers switch states, pause or resume the current state, and toggle the rainbow look
 * together with hasStar. Reset restores the player and forces it back to Title.
 */
using UnityEngine;
using System;

namespace Minevo.Character {
	public class PlayerEventListener : MonoBehaviour {

		#region Variables
		[NonSerialized] public Player controller;
		[NonSerialized] public PlayerAnimation anim;
		[NonSerialized] public PlayerStateController state;
		[NonSerialized] public PlayerCollision collision;
		#endregion

		#region Unity Methods
		/// <summary>
		/// Awake runs before this object's Start, so these references are set by the time any
		/// handler is subscribed.
		/// </summary>
		void Awake() {
			controller = GetComponent<Player>();
			anim = GetComponentInChildren<PlayerAnimation>();
			state = GetComponentInChildren<PlayerStateController>();
			collision = GetComponent<PlayerCollision>();
		}

		void Start() {
			EventDispatcher.Instance.AddActionOnEvent(EventList.StartPlay, OnStartPlay, gameObject);

			EventDispatcher.Instance.AddActionOnEvent(EventList.Pause, OnPause, gameObject);
			EventDispatcher.Instance.AddActionOnEvent(EventList.Resume, OnResume, gameObject);

			EventDispatcher.Instance.AddActionOnEvent(EventList.GetRainbowRing,
				OnGetRainbowRing, gameObject);
			EventDispatcher.Instance.AddActionOnEvent(EventList.LostRainbowRing,
				OnLostRainbowRing, gameObject);

			EventDispatcher.Instance.AddActionOnEvent(EventList.Miss, OnMiss, gameObject);
			EventDispatcher.Instance.AddActionOnEvent(EventList.GameOver, OnGameOver, gameObject);

			EventDispatcher.Instance.AddActionOnEvent(EventList.Reset, OnReset, gameObject);

			PlayerData.AddActionOnPlayerDataReaction(PlayerDataType.CharacterID,
				OnChangeCharacterID, gameObject);

		}
		#endregion

		#region Event Listener
		/// <summary>
		/// The player walks from its title place to its lane.
		/// </summary>
		void OnStartPlay() {
			state.ChangeState((int)PlayerStateIndex.Standby);
		}

		void OnPause() {
			controller.state.Pause();
		}

		void OnResume() {
			controller.state.Resume();
		}

		void OnGetRainbowRing() {
			// While hasStar is set, a second pickup is ignored, so no extra twinkle effect is
			// attached.
			if(controller.hasStar) return;

			anim.ChangeBodySkin(BodySkin.Rainbow);
			anim.ChangeFaceSpriteToRainbow();
			controller.hasStar = true;
			controller.Attachment(Instantiate(Resources.Load("Prefab/World/TwincleEffect") as GameObject));
		}

		void OnLostRainbowRing() {
			// The look is only undone when a star was held; the barrier ring reacts to the same
			// event on its own.
			if(!controller.hasStar) return;

			anim.ResetBodySkin();
			anim.ResetFaceSprite();
			controller.hasStar = false;
		}

		/// <summary>
		/// A dead player stays in Death, which refuses unforced changes anyway.
		/// </summary>
		void OnGameOver() {
			if(!controller.isAlive) return;
			state.ChangeState((int)PlayerStateIndex.Result);
		}

		void OnMiss() {
			// Death raises Miss on entry; Idle turns this component back on when it is entered.
			controller.collision.enabled = false;
		}

		/// <summary>
		/// Undoes what Death changed, including the clear face colour. The forced change to Title
		/// is the only way out of Death, because Death vetoes every unforced change.
		/// </summary>
		void OnReset() {
			controller.isAlive = true;
			controller.hasStar = false;
			// Kills every tween registered on the player, including Idle's floating bob, before
			// the states are reset.
			controller.tweens.KillAndRemoveAll();

			anim.ResetBodySkin();
			anim.ResetFaceSprite();
			anim.faceSprite.color = Color.white;

			// All states are reset before the forced change, so Title is entered from a cleared
			// state.
			state.ResetAllStates();
			state.ChangeState((int)PlayerStateIndex.Title, true);
		}

		void OnChangeCharacterID(int next) {
			// The skin name is looked up from both the player's side and the new ID.
			anim.bodyAnim.skeleton.SetSkin(
				ResourceManager.Instance.GetBodySkinName(controller.side, next));
		}
		#endregion
	}
}
