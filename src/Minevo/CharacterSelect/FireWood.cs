/*
 * Shows the character-select campfire as a Spine skeleton. It fades in when the select screen
 * opens. When the screen closes it fades out and then disables itself. Start makes it transparent,
 * subscribes to the show and close events and to character id changes, then deactivates the
 * object, so the first show starts from alpha 0. A character change swaps the wood skin after half
 * of skinChangeDuration, 0.125 s.
 */
using UnityEngine;
using DG.Tweening;
using Spine.Unity;

namespace Minevo.CharacterSelect
{
	public class FireWood : MonoBehaviour
	{
		SkeletonAnimation					sAnim;
		Tween			fadeTween;
		Tween			skinChange;

		float			skinChangeDuration = .25f;

		void Start()
		{
			sAnim = GetComponent<SkeletonAnimation>();
			sAnim.skeleton.SetColor( new Color(1,1,1,0) );

			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent( EventList.ShowCharacterSelect, Activate, gameObject );
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent( EventList.CloseCharacterSelect, Deactivate, gameObject );
			PlayerData.AddActionOnPlayerDataReaction( PlayerDataType.CharacterID, OnChangeCharacterID, gameObject );

			gameObject.SetActive( false );
		}

		void Activate()
		{
			gameObject.SetActive(true);

			// Kill(false) stops a running fade-out without completing it, so that tween's
			// OnComplete cannot disable the object that was just re-enabled.
			if( fadeTween != null ) fadeTween.Kill(false);

			sAnim.state.SetAnimation( 0, "character_celect", true );


			fadeTween = CreateFade( 1, StaticSetting.commonFadeDuration );

			fadeTween.Play();
		}

		void Deactivate()
		{
			if( fadeTween != null ) fadeTween.Kill(false);

			fadeTween = CreateFade( 0, StaticSetting.commonFadeDuration )
				.OnComplete( ()=> gameObject.SetActive(false) );

			fadeTween.Play();
		}

		void OnChangeCharacterID( int next )
		{
			if( skinChange != null ) skinChange.Kill(false);

			skinChange = DOVirtual.DelayedCall( skinChangeDuration * 0.5f, ()=>
			{
				sAnim.skeleton.SetSkin( sAnim.skeleton.data.FindSkin( SingletonMonoBehaviour<ResourceManager>.Instance.GetWoodSkinName( Horizontal.Left, next ) ) );
			});

			skinChange.Play();
		}

		Tween CreateFade( float endAlpha, float duration )
		{
			return DOTween.ToAlpha( ()=> sAnim.skeleton.GetColor(), newColor => sAnim.skeleton.SetColor( newColor ), endAlpha, duration );
		}
	}
}
