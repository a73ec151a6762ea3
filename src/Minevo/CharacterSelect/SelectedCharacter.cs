/*
 * Displays the selected character as a Spine body plus a face sprite. CreateFade fades both as one
 * by joining a skeleton alpha tween and a sprite fade into a single sequence. Showing the select
 * screen fades both to opaque; closing fades them out and then deactivates the object. A character
 * id change runs fadeOut, swaps skin and face when it completes, then runs fadeIn, so the swap
 * happens while the character is invisible. Start hides everything, loads the face for the stored
 * id and deactivates the object until the screen is shown.
 */
using UnityEngine;
using DG.Tweening;
using Spine.Unity;

namespace Minevo.CharacterSelect
{
	public class SelectedCharacter : MonoBehaviour
	{
		SkeletonAnimation		bodyAnim;
		SpriteRenderer			faceSprite;

		Tween					fadeTween;
		Sequence				changeSeq;

		float			fadeDuration = .5f;
		float			skinChangeDuration = .25f;

		void Start()
		{
			bodyAnim = GetComponent<SkeletonAnimation>();
			bodyAnim.skeleton.SetColor( new Color(1,1,1,0) );

			faceSprite = GetComponentInChildren<SpriteRenderer>();

			int characterId = PlayerData.GetValue(PlayerDataType.CharacterID);

			faceSprite.sprite = SingletonMonoBehaviour<ResourceManager>.Instance.GetFaceSprite( Horizontal.Left, characterId );
			faceSprite.color = new Color(1,1,1,0);

			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent( EventList.ShowCharacterSelect, OnShowCharacterSelect, gameObject );
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent( EventList.CloseCharacterSelect, OnCloseCharacterSelect, gameObject );
			PlayerData.AddActionOnPlayerDataReaction( PlayerDataType.CharacterID, OnCharacterIDChange, gameObject );

			gameObject.SetActive( false );
		}

		void OnShowCharacterSelect()
		{
			gameObject.SetActive( true );

			// Killing without completing keeps a pending fade-out's OnComplete from disabling the
			// object again.
			if( fadeTween != null ) fadeTween.Kill(false);

			fadeTween = CreateFade( 1, fadeDuration );

			fadeTween.Play();
		}

		void OnCloseCharacterSelect()
		{
			if( fadeTween != null ) fadeTween.Kill(false);

			fadeTween = CreateFade( 0, fadeDuration )
				.OnComplete(()=> gameObject.SetActive(false));

			fadeTween.Play();
		}

		void OnCharacterIDChange( int next )
		{
			// Only one swap sequence runs at a time; a new id arriving mid-swap drops the old swap
			// and fades out from the current alpha.
			if( changeSeq != null ) changeSeq.Kill(false);

			// Each half takes skinChangeDuration * 0.5, which is 0.125 s, so a full swap lasts
			// 0.25 s.
			Tween fadeOut = CreateFade( 0, skinChangeDuration * 0.5f )
				.OnComplete( ()=>
				{
					bodyAnim.skeleton.SetSkin( bodyAnim.skeleton.data.FindSkin( SingletonMonoBehaviour<ResourceManager>.Instance.GetBodySkinName( Horizontal.Left, next )  ) );
					faceSprite.sprite = SingletonMonoBehaviour<ResourceManager>.Instance.GetFaceSprite( Horizontal.Left, next );
				});

			Tween fadeIn = CreateFade( 1, skinChangeDuration * 0.5f );

			changeSeq = DOTween.Sequence()
				.Append(fadeOut)
				.Append(fadeIn)
				.SetAutoKill()
				.Play();
		}

		Tween CreateFade( float endAlpha, float duration )
		{
			Tween bodyFade = DOTween.ToAlpha( ()=> bodyAnim.skeleton.GetColor(), newColor => bodyAnim.skeleton.SetColor( newColor ), endAlpha, duration );
			Tween faceFade = faceSprite.DOFade( endAlpha, duration );

			return DOTween.Sequence()
				.Append(bodyFade)
				.Join(faceFade)
				.SetAutoKill();
		}
	}
}
