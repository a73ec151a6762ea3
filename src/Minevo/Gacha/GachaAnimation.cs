/*
 * Plays the gacha machine's Spine animation and drives the timing of a draw. Start hides the
 * skeleton and freezes it with timeScale 0. OnStartGacha makes it opaque and sets the one-shot
 * animation. StartAnim unfreezes it 0.4 s later and schedules three things: a fade on fadeImage,
 * two sound effects, and the ShowGachaResult event 2.5 s after playback begins. The skin follows
 * the drawn character id held by the parent GachaMachine, which must already hold the draw when
 * the result is shown. Closing the gacha fades the skeleton out before deactivating it.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using DG.Tweening;
using UnityEngine.UI;

namespace Minevo.Gacha
{
	public class GachaAnimation : MonoBehaviour
	{
		GachaMachine		machine;
		SkeletonAnimation	sAnim;

		[SerializeField]
		Image				fadeImage;

		void Start()
		{
			machine = GetComponentInParent<GachaMachine>();
			sAnim = GetComponent<SkeletonAnimation>();
			sAnim.skeleton.SetColor( Color.clear );
			sAnim.timeScale = 0;

			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent( EventList.ShowGacha, Activate, gameObject );
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent( EventList.CloseGacha, Deactivate, gameObject );
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent( EventList.StartGacha, OnStartGacha, gameObject );
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent( EventList.ShowGachaResult, ChangeSkin, gameObject );
		}

		void Activate()
		{
			gameObject.SetActive( true );
		}

		void Deactivate()
		{
			CreateFade( 0, StaticSetting.commonFadeDuration )
				.OnComplete( ()=> gameObject.SetActive(false) )
				.Play();
		}

		void OnStartGacha()
		{
			sAnim.skeleton.SetColor( Color.white );
			sAnim.state.SetAnimation( 0, "gacha_animation", false );
			// The animation is set while frozen, so it holds at its start during the 0.4 s wait
			// before StartAnim sets timeScale 1.
			sAnim.timeScale = 0;

			StartCoroutine( StartAnim() );
		}

		IEnumerator StartAnim()
		{
			yield return new WaitForSeconds(0.4f);
			sAnim.timeScale = 1;

			// Both fades are appended, so the fade back to 0 starts only after the fade to 1 has
			// ended.
			Tween fadeOut = fadeImage.DOFade( 1, .8f ).SetDelay( 1.5f );
			Tween fadeIn = fadeImage.DOFade( 0, .5f ).SetDelay( .56f );

			DOTween.Sequence()
				.Append(fadeOut)
				.Append(fadeIn)
				.Play();

			DOVirtual.DelayedCall( 0.1f, ()=> SingletonMonoBehaviour<SEManager>.Instance.Play(SE.Gacha_0) ).Play();
			DOVirtual.DelayedCall( 0.7f, ()=> SingletonMonoBehaviour<SEManager>.Instance.Play(SE.Gacha_1) ).Play();

			DOVirtual.DelayedCall( 2.5f, ()=>
			{
				SingletonMonoBehaviour<EventDispatcher>.Instance.CallEvent( EventList.ShowGachaResult );
				ChangeSkin();
			} ).Play();
		}

		void ChangeSkin()
		{
			int characterId = machine.gachaResult;
			string skinName;

			// Ids 7, 16 and 18 each get their own skin; any other id, including -1 from a reset
			// machine, falls back to yellow.
			switch( characterId )
			{
			case 7:
				skinName = "orange";
				break;
			case 16:
				skinName = "pink";
				break;
			case 18:
				skinName = "black";
				break;
			default:
				skinName = "yellow";
				break;
			}

			sAnim.skeleton.SetSkin(skinName);
		}

		Tween CreateFade( float endValue, float duration )
		{
			return DOTween.ToAlpha( ()=> sAnim.skeleton.GetColor(), newColor => sAnim.skeleton.SetColor( newColor ), endValue, duration );
		}
	}
}
