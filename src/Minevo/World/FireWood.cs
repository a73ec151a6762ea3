/*
 * Moves a Spine fire-wood skeleton between a title spot and a game-over spot chosen by its side,
 * fading it out when play starts and back in at game over. At game over, the side matching
 * MainPlay's game-over side loops the loss clip and the other side loops the alive clip. Reset
 * returns it to the title spot with the start clip and full white color, and a character change
 * swaps its skin by side.
 */
using UnityEngine;
using Spine.Unity;
using DG.Tweening;

namespace Minevo.World {
	public class FireWood : MonoBehaviour {
		public Horizontal side;

		private SkeletonAnimation anim;
		private Vector3 titlePosition;
		private Vector3 gameOverPosition;
		public SkeletonAnimation smokeAnim;
		
		private float fadeDuration = 0.5f;
		
		void Start () {
			anim = GetComponent<SkeletonAnimation>();

			InitializePosition();
			
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.StartPlay, OnStartPlay, gameObject);
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.GameOver, OnGameOver, gameObject);
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.Reset, OnReset, gameObject);

			PlayerData.AddActionOnPlayerDataReaction(PlayerDataType.CharacterID, OnChangeCharacterID, gameObject);
		}

		private void InitializePosition() {
			if(side == Horizontal.Right) {
				titlePosition = new Vector3(1.4f, 0.26f);
				gameOverPosition  = new Vector3(1.79f, -3.28f);
			} else {
				titlePosition = new Vector3(-1.32f, -0.02f);
				gameOverPosition = new Vector3(-1.8f, -3.35f);
			}
		}

		private void OnStartPlay() {
			CreateFade(0f, fadeDuration).Play();
		}

		private void OnGameOver() {
			transform.localPosition = new Vector3(gameOverPosition.x, gameOverPosition.y);
			
			if(side == SingletonMonoBehaviour<MainPlay>.Instance.gameOverSide) {
				anim.state.SetAnimation(0, "result_loss", true);
			} else {
				
				anim.state.SetAnimation(0, "result_alive", true);
			}

			CreateFade(1f, fadeDuration).Play();
		}

		private void OnReset() {
			transform.localPosition = new Vector3(titlePosition.x, titlePosition.y);
			anim.state.SetAnimation(0, "start", true);
			// Setting the color to white restores the alpha that the start-of-play fade took to
			// zero.
			anim.skeleton.SetColor(Color.white);
		}

		private void OnChangeCharacterID(int next) {
			anim.skeleton.SetSkin(anim.skeleton.data.FindSkin(SingletonMonoBehaviour<ResourceManager>.Instance.GetWoodSkinName(side, next)));
		}

		/// <summary>
		/// Tweens only the alpha of the skeleton color through getter and setter lambdas, leaving
		/// its RGB as it is.
		/// </summary>
		private Tween CreateFade(float endAlpha, float duration) {
			return DOTween.ToAlpha(
			() => anim.skeleton.GetColor(),
			newColor => anim.skeleton.SetColor(newColor),
			endAlpha, duration).SetAutoKill();
		}
	}
}
