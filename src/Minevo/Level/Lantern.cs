/*
 * A lantern root finds its animation and state components among its children. The animation
 * component drives a Spine skeleton, choosing a skin from the player's character ID and the
 * lantern's side and playing clips by index. The listener freezes and resumes both the skeleton
 * and the state machine on pause events. It asks the state machine to switch to Off on reset and
 * reapplies the skin when the character ID changes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Minevo.Level {
	public class Lantern : MonoBehaviour {
		public Horizontal side;
		[System.NonSerialized] public LanternAnimation anim;
		[System.NonSerialized] public LanternState state;
		
		void Awake () {
			anim = GetComponentInChildren<LanternAnimation>();
			state = GetComponentInChildren<LanternState>();
		}
	}
	
	public class LanternAnimation : MonoBehaviour {
		[System.NonSerialized] public Lantern controller;
		[System.NonSerialized] public Spine.Unity.SkeletonAnimation sAnim;
		
		private List<string> skinNameList = new List<string>();
		private List<string> animNameList = new List<string>();
		
		/// <summary>
		/// Runs in Awake so the name lists exist before Start applies the skin. The controller must
		/// be a parent Lantern, and the skeleton is searched for anywhere below it.
		/// </summary>
		void Awake () {
			controller = GetComponentInParent<Lantern>();
			sAnim = controller.GetComponentInChildren<Spine.Unity.SkeletonAnimation>();
			InitializeNameList();
		}

		void Start() {
			ApplySkin();
		}

		/// <summary>
		/// GetSkinName and PlayAnimation index these lists by enum value cast to int, so each
		/// entry's position must match its enum member's number.
		/// </summary>
		private void InitializeNameList() {
			skinNameList.Add("black");
			skinNameList.Add("orange");
			skinNameList.Add("pink");
			skinNameList.Add("red");
			skinNameList.Add("yellow");

			animNameList.Add("default");
			animNameList.Add("on");
			animNameList.Add("off");
			animNameList.Add("powa");
		}
		
		public void ApplySkin() {
			sAnim.skeleton.SetSkin(GetSkinName());
		}

		public void PlayAnimation(LanternAnimIndex index, bool loop) {
			sAnim.state.SetAnimation(0, animNameList[(int)index], loop);
		}

		/// <summary>
		/// Returns a right/left skin pair per character ID. An ID with no case, such as 3, falls
		/// through to red on the right and yellow on the left.
		/// </summary>
		private string GetSkinName() {
			int charaId = PlayerData.GetValue(PlayerDataType.CharacterID);
			var side = controller.side;

			if(charaId == 7) {
				if(side == Horizontal.Right) return skinNameList[(int)LanternSkinIndex.Black];
				else						 return skinNameList[(int)LanternSkinIndex.Orange];
			} else if(charaId == 16) {
				if(side == Horizontal.Right) return skinNameList[(int)LanternSkinIndex.Black];
				else						 return skinNameList[(int)LanternSkinIndex.Pink];
			} else if(charaId == 17) {
				if(side == Horizontal.Right) return skinNameList[(int)LanternSkinIndex.Orange];
				else						 return skinNameList[(int)LanternSkinIndex.Yellow];
			} else if(charaId == 18) {
				if(side == Horizontal.Right) return skinNameList[(int)LanternSkinIndex.Orange];
				else						 return skinNameList[(int)LanternSkinIndex.Black];
			} else if(charaId == 19) {
				if(side == Horizontal.Right) return skinNameList[(int)LanternSkinIndex.Pink];
				else						 return skinNameList[(int)LanternSkinIndex.Yellow];
			} else {
				if(side == Horizontal.Right) return skinNameList[(int)LanternSkinIndex.Red];
				else						 return skinNameList[(int)LanternSkinIndex.Yellow];
			}
		}
	}
	
	public class LanternEventListener : MonoBehaviour {
		[System.NonSerialized] public Lantern controller;
		[System.NonSerialized] public LanternAnimation anim;
		[System.NonSerialized] public LanternState state;
		
		void Awake () {
			// Uses GetComponent, so this listener must sit on the same GameObject as Lantern,
			// while the other two components are found on it or its children.
			controller = GetComponent<Lantern>();
			anim = GetComponentInChildren<LanternAnimation>();
			state = GetComponentInChildren<LanternState>();
		}
		
		void Start () {
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.Pause, OnPause, gameObject);
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.Resume, OnResume, gameObject);
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.Reset, OnReset, gameObject);

			PlayerData.AddActionOnPlayerDataReaction(PlayerDataType.CharacterID, OnChangeCharacterID, gameObject);
		}
		
		/// <summary>
		/// A timeScale of 0 freezes the Spine playback; the state machine is paused separately.
		/// </summary>
		private void OnPause() {
			anim.sAnim.timeScale = 0f;
			state.Pause();
		}
		
		private void OnResume() {
			anim.sAnim.timeScale = 1f;
			state.Resume();
		}
		
		private void OnReset() {
			state.ChangeState((int)LanternState.Index.Off);
		}

		private void OnChangeCharacterID(int charaID) {
			anim.ApplySkin();
		}
	}
}
