/*
 * Shows the drawn character floating above the machine. ShowGachaResult enables the object,
 * applies the body skin and face for machine.gachaResult, and restarts an endless up-and-down
 * tween. A new draw or closing the gacha fades body and face out together and then deactivates the
 * object. The activeSelf checks make repeated show or hide events do nothing.
 */
using UnityEngine;
using DG.Tweening;
using Spine.Unity;

namespace Minevo.Gacha
{
	public class GachaResult : MonoBehaviour
	{
		GachaMachine			machine;
		SkeletonAnimation		skAnim;
		SpriteRenderer			sRenderer;
		Tween					floating;

		float			moveY = .25f;
		float			moveDuration = .5f;

		void Awake()
		{
			machine = GetComponentInParent<GachaMachine>();
			skAnim = GetComponentInChildren<SkeletonAnimation>();
			sRenderer = GetComponentInChildren<SpriteRenderer>();
		}

		void Start()
		{
			skAnim.skeleton.SetColor( Color.clear );
			sRenderer.color = Color.clear;
			PlayFloatingTween();

			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent( EventList.StartGacha, OnStartGacha, gameObject );
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent( EventList.ShowGachaResult, Activate, gameObject );
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent( EventList.CloseGacha, Deactivate, gameObject );

			gameObject.SetActive(false);
		}

		void OnStartGacha()
		{
			if( gameObject.activeSelf ) Deactivate();
		}

		void Activate()
		{
			if( !gameObject.activeSelf )
			{
				gameObject.SetActive( true );

				skAnim.skeleton.SetSkin( SingletonMonoBehaviour<ResourceManager>.Instance.GetBodySkinName(Horizontal.Left, machine.gachaResult) );
				skAnim.skeleton.SetColor( Color.white );
				sRenderer.sprite = SingletonMonoBehaviour<ResourceManager>.Instance.GetFaceSprite( Horizontal.Left, machine.gachaResult );
				sRenderer.color = Color.white;
				KillFloatingTween();
				PlayFloatingTween();
			}
		}

		void Deactivate()
		{
			if( gameObject.activeSelf )
			{
				KillFloatingTween();

				Tween fadeBody = DOTween.ToAlpha( ()=> skAnim.skeleton.GetColor(), newColor => skAnim.skeleton.SetColor( newColor ), 0, StaticSetting.commonFadeDuration );
				// Body and face fade in parallel; the sprite is cleared when its own fade ends,
				// and the sequence's OnComplete disables the object.
				Tween fadeSprite = sRenderer.DOFade(0,StaticSetting.commonFadeDuration).OnComplete( ()=> sRenderer.sprite = null );

				DOTween.Sequence()
					.Append(fadeBody)
					.Join(fadeSprite)
					.OnComplete( ()=> gameObject.SetActive(false) )
					.SetAutoKill()
					.Play();
			}
		}

		void PlayFloatingTween()
		{
			// Relative moves of +0.25 then -0.25, each over 0.5 s and looped forever by
			// SetLoops(-1), bring the body back to its start every second.
			Tween upTween = skAnim.transform.DOMoveY( moveY, moveDuration ).SetRelative();
			Tween downTween = skAnim.transform.DOMoveY( -moveY, moveDuration ).SetRelative();

			floating = DOTween.Sequence()
				.Append(upTween)
				.Append(downTween)
				.SetLoops(-1)
				.Play();
		}

		void KillFloatingTween()
		{
			floating.Kill(false);
			// Resetting to local zero removes any offset left by a tween killed mid-move, so the
			// next loop starts from rest.
			skAnim.transform.localPosition = Vector3.zero;
		}
	}
}
