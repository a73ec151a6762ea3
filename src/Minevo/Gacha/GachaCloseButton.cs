/*
 * Close button that raises CloseGacha on click. It hides itself when a draw starts and reappears
 * when the result is shown, so it cannot be tapped while a draw is playing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Minevo.Gacha
{
	public class GachaCloseButton : global::Common.Button.Button_BaseRx
	{
		void Awake()
		{
			pointerClick = true;
			ConstructPointerEvents();
		}

		void Start()
		{
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent( EventList.StartGacha, Deactivate, gameObject );
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent( EventList.ShowGachaResult, Activate, gameObject );
		}

		void Activate()
		{
			gameObject.SetActive( true );
		}

		void Deactivate()
		{
			gameObject.SetActive( false );
		}

		protected override void OnPointerClick (PointerEventData data)
		{
			SingletonMonoBehaviour<EventDispatcher>.Instance.CallEvent( EventList.CloseGacha );
		}
	}
}
