/*
 * Fades a background sprite in when the gacha opens. When the gacha closes it fades the sprite out
 * and then deactivates it. Start subscribes first and then deactivates the object, so it stays
 * hidden until ShowGacha.
 */
using UnityEngine;
using DG.Tweening;

namespace Minevo.Gacha
{
	public class GachaBackGround : MonoBehaviour
	{
		SpriteRenderer			sRenderer;

		void Start()
		{
			sRenderer = GetComponent<SpriteRenderer>();

			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent( EventList.ShowGacha, Activate, gameObject );
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent( EventList.CloseGacha, Deactivate, gameObject );

			gameObject.SetActive( false );
		}

		void Activate()
		{
			gameObject.SetActive( true );

			sRenderer.DOFade( 1, StaticSetting.commonFadeDuration )
				.SetAutoKill()
				.Play();
		}

		void Deactivate()
		{
			sRenderer.DOFade( 0, StaticSetting.commonFadeDuration )
				.OnComplete( ()=> gameObject.SetActive(false) )
				.SetAutoKill()
				.Play();
		}
	}
}
