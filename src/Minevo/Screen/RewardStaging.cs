using UnityEngine;

namespace Minevo.Screen {
	/// <summary>
	/// Shown after a completed reward video; its button raises EndRewardStaging, which gives the
	/// reward (MainPlay) and hides it again.
	/// </summary>
	public class RewardStaging : MonoBehaviour {
		void Start () {
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.StartRewardStaging, OnStartRewardStaging, gameObject);
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.EndRewardStaging, OnEndRewardStaging, gameObject);
			gameObject.SetActive(false);
		}

		private void OnStartRewardStaging() {
			gameObject.SetActive(true);
			// The video's completion leaves input blocked, so the button could not be tapped.
			SingletonMonoBehaviour<RaycastBlocker>.Instance.SetBlock(false);
		}

		private void OnEndRewardStaging() {
			gameObject.SetActive(false);
		}
	}
}
