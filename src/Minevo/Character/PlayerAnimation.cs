/*
 * Drives a player's look. Awake finds the Player above this object and the Spine skeleton and face
 * sprite below it. The methods then swap the body animation, skin and face sprite, using
 * ResourceManager lookups keyed by the player's side and the CharacterID stored in PlayerData.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Spine.Unity;

namespace Minevo.Character {
	public class PlayerAnimation : MonoBehaviour {

		#region Variables
		[NonSerialized] public Player controller;

		[NonSerialized] public SkeletonAnimation bodyAnim;

		[NonSerialized] public SpriteRenderer faceSprite;

		/// <summary>
		/// Order follows PlayerBodyAnimIndex.
		/// </summary>
		List<string> bodyAnimNameList = new List<string>();
		#endregion

		#region Unity Methods
		void Awake() {
			controller = GetComponentInParent<Player>();
			bodyAnim = GetComponentInChildren<SkeletonAnimation>();
			faceSprite = GetComponentInChildren<SpriteRenderer>();

			// ChangeBodyAnim uses the index as a list position, so "idle", "death" and "jump" sit
			// at 0, 1 and 2. An index beyond 2 throws.
			bodyAnimNameList.Add("idle");
			bodyAnimNameList.Add("death");
			bodyAnimNameList.Add("jump");
		}
		#endregion

		#region Method
		public void ChangeBodyAnim(PlayerBodyAnimIndex index, bool loop) {
			// Replaces whatever is playing on track 0.
			bodyAnim.state.SetAnimation(0, bodyAnimNameList[(int)index], loop);
		}

		public void ChangeBodySkin(BodySkin skin) {
			bodyAnim.skeleton.SetSkin(ResourceManager.Instance.GetBodySkinName(skin));
		}

		/// <summary>
		/// Back to the chosen character's skin for this side.
		/// </summary>
		public void ResetBodySkin() {
			bodyAnim.skeleton.SetSkin(ResourceManager.Instance.GetBodySkinName(controller.side,
				PlayerData.GetValue(PlayerDataType.CharacterID)));
		}

		/// <summary>
		/// Unlike the other lookups, the rainbow face is chosen by character ID alone, not by side.
		/// </summary>
		public void ChangeFaceSpriteToRainbow() {
			faceSprite.sprite = ResourceManager.Instance.GetRainbowFaceSprite(
				PlayerData.GetValue(PlayerDataType.CharacterID));
		}

		public void ResetFaceSprite() {
			faceSprite.sprite = ResourceManager.Instance.GetFaceSprite(controller.side,
				PlayerData.GetValue(PlayerDataType.CharacterID));
		}
		#endregion

	}
}
