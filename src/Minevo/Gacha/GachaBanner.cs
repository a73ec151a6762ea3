/*
 * Fades the gacha banner image in when the gacha opens. When a draw starts or the gacha closes, it
 * fades the image out and then deactivates it. Unlike the background, Start leaves the object
 * active.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace Minevo.Gacha
{
	public class GachaBanner : MonoBehaviour
	{
		Image			image;

		void Start()
		{
			image = GetComponent<Image>();

			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent( EventList.ShowGacha, Activate, gameObject );
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent( EventList.CloseGacha, Deactivate, gameObject );
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent( EventList.StartGacha, Deactivate, gameObject );
		}

		void Activate()
		{
			gameObject.SetActive( true );

			image.DOFade( 1, StaticSetting.commonFadeDuration )
				.SetAutoKill()
				.Play();
		}

		void Deactivate()
		{
			image.DOFade( 0, StaticSetting.commonFadeDuration )
				.OnComplete( ()=> gameObject.SetActive(false) )
				.SetAutoKill()
				.Play();
		}
	}
}
