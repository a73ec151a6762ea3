/*
 * Keeps a smoke animation hidden and frozen until game over. It then plays once, at a quarter
 * alpha, only on the side equal to MainPlay's game-over side. When the clip completes, it raises
 * the DisplayResult event that the result labels listen for.
 */
using UnityEngine;
using Spine.Unity;

namespace Minevo.World {
	public class ResultSmoke : MonoBehaviour {
		public Horizontal side;
		
		private SkeletonAnimation sAnim;
		private bool isActive = false;
		
		void Start () {
			sAnim = GetComponent<SkeletonAnimation>();
			sAnim.skeleton.A = 0f;
			sAnim.state.TimeScale = 0f;
			// Completion of the clip triggers DisplayResult, so BeginAnimation starts the clip
			// without looping.
			sAnim.state.Complete += OnAnimComplete;
			
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.GameOver, OnGameOver, gameObject);
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.Reset, OnReset, gameObject);

			gameObject.SetActive(false);
		}
		
		private void OnGameOver() {
			if(side == SingletonMonoBehaviour<MainPlay>.Instance.gameOverSide) {
				BeginAnimation();
			}
		}

		/// <summary>
		/// isActive limits reset to smoke that actually played.
		/// </summary>
		private void OnReset() {
			if(isActive) {
				sAnim.state.TimeScale = 0f;
				isActive = false;
				gameObject.SetActive(false);
			}
		}
		
		private void BeginAnimation() {
			gameObject.SetActive(true);
			sAnim.state.SetAnimation(0, "smoke", false);
			sAnim.state.TimeScale = 1f;
			sAnim.skeleton.A = 0.25f;

			isActive = true;
		}
		private void OnAnimComplete(Spine.TrackEntry track) {
			SingletonMonoBehaviour<EventDispatcher>.Instance.CallEvent(EventList.DisplayResult);
		}
	}
}
