/*
 * The label is hidden after Start and appears on the result event only for a new record, then
 * blinks its text endlessly. Reset kills the blink and hides the label again.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace Minevo.Screen {
	public class NewRecordLabel : MonoBehaviour {
		private Text text;
		private Sequence blink;
		private float roundTripDuration = 0.75f;

		void Start () {
			text = GetComponent<Text>();
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.DisplayResult, OnResult, gameObject);
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.Reset, OnReset, gameObject);
			gameObject.SetActive(false);
		}
		
		private void OnResult() {
			if(PlayerData.isNewRecord) {
				gameObject.SetActive(true);
				PlayBlink();
			}
		}

		private void OnReset() {
			if(gameObject.activeSelf) {
				blink.Kill();
				blink = null;
				gameObject.SetActive(false);
			}
		}
		
		private void PlayBlink() {
			blink = DOTween.Sequence();
			
			blink.Append(text.DOFade(0f, roundTripDuration * 0.5f));
			blink.Append(text.DOFade(1f, roundTripDuration * 0.5f));
			// Each loop fades out over half of 0.75 s and back in over the other half; -1 repeats
			// without end.
			blink.SetLoops(-1).Play();
		}
	}
}
