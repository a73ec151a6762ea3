/*
 * Shows and hides the gacha canvas in response to dispatcher events, fading its CanvasGroup and
 * tracking a GachaState. Start hides the canvas and registers four handlers. Show and close set
 * the state only when their fade finishes, while result events change it at once.
 */
using UnityEngine;
using DG.Tweening;

namespace Minevo.Gacha
{
	public class GachaScreen : MonoBehaviour
	{
		CanvasGroup canvasGroup;
		public GachaState currentState;

		void Start()
		{
			canvasGroup = GetComponent<CanvasGroup> ();
			canvasGroup.alpha = 0f;
			canvasGroup.blocksRaycasts = false;
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent (EventList.ShowGacha, () => Activate(), gameObject);
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent (EventList.CloseGacha, () => Deactivate(), gameObject);
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent (EventList.ShowGachaResult, () => OnShowGachaResult(), gameObject);
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent (EventList.CloseGachaResult, () => OnCloseGachaResult(), gameObject);
		}

		void Activate()
		{
			// Input is enabled before the fade, so the screen takes clicks while it is still
			// fading in and the state is not yet Standby.
			canvasGroup.blocksRaycasts = true;
			canvasGroup.DOFade (1f, StaticSetting.commonFadeDuration).SetAutoKill ().OnComplete (() => currentState = GachaState.Standby).Play ();
		}

		void Deactivate()
		{
			// Input is blocked at once, but the state returns to None only after the fade-out
			// completes.
			canvasGroup.blocksRaycasts = false;
			canvasGroup.DOFade (0f, StaticSetting.commonFadeDuration).SetAutoKill ().OnComplete (() => currentState = GachaState.None).Play ();
		}

		void OnShowGachaResult()
		{
			currentState = GachaState.Result;
		}

		void OnCloseGachaResult()
		{
			currentState = GachaState.Standby;
		}
	}
}
