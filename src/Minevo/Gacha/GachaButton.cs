/*
 * Draw button for the gacha. It allows a draw only while the player's item count covers
 * StaticSetting.gachaCost; otherwise it dims itself and shows a shortage message. A valid click
 * raises StartGacha, which hides the button. ShowGachaResult brings it back, but it accepts taps
 * only 2 s later. ContinuousCount counts draws since the gacha opened and switches the prompt to
 * the repeat-draw text.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Minevo.Gacha
{
	public class GachaButton : global::Common.Button.Button_BaseRx
	{
		bool			isValid;
		int				ContinuousCount;

		Color			invalidColor = new Color( 0.25f, 0.25f, 0.25f, 1 );

		int				gachaCost;

		Image			image;
		public Text		costText;
		public Text		announceText;

		void Awake()
		{
			// Click handling is switched on before the base builds its pointer events.
			pointerClick = true;
			ConstructPointerEvents();
		}

		void Start()
		{
			image = GetComponent<Image>();

			gachaCost = StaticSetting.gachaCost;

			costText.text = gachaCost.ToString();

			ApplyValid();

			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent( EventList.ShowGacha, ApplyValid, gameObject );
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent( EventList.CloseGacha, OnCloseGacha, gameObject );
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent( EventList.StartGacha, Deactivate, gameObject );
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent( EventList.ShowGachaResult, DelayedActivate, gameObject );
		}

		void Activate()
		{
			gameObject.SetActive(true);
			image.raycastTarget = true;
			ApplyValid();
		}

		void DelayedActivate()
		{
			gameObject.SetActive(true);
			ApplyValid();

			// raycastTarget is still false from Deactivate, so taps during the first 2 s of the
			// result are ignored.
			DOVirtual.DelayedCall( 2.0f, ()=> image.raycastTarget = true ).Play();
		}

		void Deactivate()
		{
			image.raycastTarget = false;
			gameObject.SetActive( false );
		}

		void OnCloseGacha()
		{
			ContinuousCount = 0;
		}

		void ApplyValid()
		{
			// With a cost of 10, an item count of 10 passes and 9 fails.
			if( PlayerData.GetValue(PlayerDataType.ItemCount) >= gachaCost )
			{
				image.color = Color.white;
				costText.color = Color.white;

				if( ContinuousCount > 0 )
				{
					announceText.text = "もう一度ガチャをまわす！！";
				}
				else
				{
					announceText.text = "タップでガチャスタート";
				}

				isValid = true;
			}
			else
			{
				image.color = invalidColor;
				costText.color = invalidColor;

				announceText.text = "たねびの数が足りません";

				isValid = false;
			}
		}

		protected override void OnPointerClick (PointerEventData data)
		{
			if( isValid )
			{
				SingletonMonoBehaviour<EventDispatcher>.Instance.CallEvent( EventList.StartGacha );
				ContinuousCount ++;
			}
			else
			{
				SingletonMonoBehaviour<SEManager>.Instance.Play( SE.Button_Back );
			}
		}
	}
}
