/*
 * Draws a ring sprite around the player. From Start it fades in, pulses and spins without end. On
 * a LostRainbowRing event it drops the pulse, bursts outward while fading, then destroys its own
 * object. The tweens are built in Start, so the event handler depends on Start having run first.
 */
using UnityEngine;
using DG.Tweening;
using System;

namespace Minevo.Character {
	public class PlayerBarrier : MonoBehaviour {

		#region Variables
		[NonSerialized] public Player controller;

		SpriteRenderer sRenderer;

		Sequence scaleSeq;
		Tween rotateTween;

		float fadeInDuration = 0.75f;

		float ringIdleDuration = 0.2f;
		float ringMinScale = 1f;
		float ringMaxScale = 1.1f;

		float rotateDuration = 1f;

		float flashMaxScale = 2f;
		float flashDuration = 0.15f;
		#endregion

		#region Unity Methods
		void Start() {
			sRenderer = GetComponent<SpriteRenderer>();
			// White with alpha 0, so the ring is invisible until the 0.75 s fade raises alpha to
			// 1.
			sRenderer.color = new Color(1f, 1f, 1f, 0f);

			// Reset is passed to the dispatcher's AddDestroyOnEvent with this object rather than
			// handled here.
			EventDispatcher.Instance.AddActionOnEvent(EventList.LostRainbowRing,
				OnLostRainbowRing, gameObject);

			EventDispatcher.Instance.AddDestroyOnEvent(EventList.Reset, gameObject);

			sRenderer.DOFade(1f, fadeInDuration).SetAutoKill(true).Play();

			scaleSeq = DOTween.Sequence();
			scaleSeq.Append(sRenderer.transform.DOScale(ringMaxScale, ringIdleDuration));
			scaleSeq.Append(sRenderer.transform.DOScale(ringMinScale, ringIdleDuration));
			// SetLoops(-1) repeats forever; one cycle is 0.4 s, growing to 1.1 over 0.2 s and
			// shrinking back to 1 over 0.2 s.
			scaleSeq.SetLoops(-1).Play();

			rotateTween = sRenderer.transform
				.DOLocalRotate(new Vector3(0f, 0f, 45f), rotateDuration * 0.25f).SetEase(Ease.Linear);
			// Incremental adds another 45° each loop from where the last ended, so a step every
			// 0.25 s makes a full turn every 2 s, at constant speed because of the Linear ease.
			rotateTween.SetLoops(-1, LoopType.Incremental).Play();
		}
		#endregion

		#region Event Listener
		void OnLostRainbowRing() {
			// Stops the pulse and snaps back to scale 1, so the burst always grows from 1 to 2 while
			// fading out over 0.15 s, then destroys the ring.
			scaleSeq.Kill(false);
			transform.localScale = Vector3.one * ringMinScale;

			Tween weaken = sRenderer.DOFade(0f, flashDuration);
			Tween flash = transform.DOScale(flashMaxScale, flashDuration);
			// Join runs the scale alongside the fade, so the whole burst takes 0.15 s instead of
			// 0.3 s.
			Sequence seq = DOTween.Sequence().Append(weaken).Join(flash).SetAutoKill(true);
			seq.OnComplete(() => {
				Destroy(gameObject);
			});
			seq.Play();
		}
		#endregion

	}
}
