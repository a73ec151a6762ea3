/*
 * Shows the drawn character's name, plus a new-character marker when machine.isNew is set, through
 * a CanvasGroup that starts at alpha 0. The result appears instantly on ShowGachaResult. It fades
 * out when the next draw starts or the gacha closes.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace Minevo.Gacha
{
	public class GachaResultLabel : MonoBehaviour
	{
		[SerializeField]
		GachaMachine		machine;

		CanvasGroup			resultGroup;

		[SerializeField]
		Text		nameText;
		[SerializeField]
		Text		newText;

		void Start()
		{
			resultGroup = GetComponent<CanvasGroup>();
			resultGroup.alpha = 0;

			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent( EventList.StartGacha, OnStartGacha, gameObject );
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent( EventList.ShowGachaResult, OnShowGachaResult, gameObject );
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent( EventList.CloseGacha, OnCloseGacha, gameObject );
		}

		void OnStartGacha()
		{
			// Fades only when the group is fully shown, so a group that is already hidden or
			// mid-fade is left alone.
			if( resultGroup.alpha == 1 ) resultGroup.DOFade( 0, StaticSetting.commonFadeDuration ).SetAutoKill().Play();
			if( newText.enabled )
			{
				newText.DOFade( 0, StaticSetting.commonFadeDuration )
					.OnComplete( ()=> newText.enabled = false )
					.SetAutoKill().Play();
			}
		}

		void OnShowGachaResult()
		{
			resultGroup.alpha = 1;
			nameText.text = SingletonMonoBehaviour<ResourceManager>.Instance.GetName( machine.gachaResult );

			if( machine.isNew )
			{
				// Alpha is restored to 1 because the previous hide faded the text to 0 before
				// disabling it.
				Color newColor = newText.color;
				newColor.a = 1;
				newText.color = newColor;
				newText.enabled = true;
			}
		}

		void OnCloseGacha()
		{
			if( resultGroup.alpha == 1 ) resultGroup.DOFade( 0, StaticSetting.commonFadeDuration ).SetAutoKill().Play();
			if( newText.enabled )
			{
				newText.DOFade( 0, StaticSetting.commonFadeDuration )
					.OnComplete( ()=> newText.enabled = false )
					.SetAutoKill().Play();
			}
		}
	}
}
