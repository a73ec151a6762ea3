/*
 * The parent twinkle object registers its GameObject with AddDestroyOnEvent for the
 * lost-rainbow-ring and reset events. Each child sparkle waits a random 0 to 1 s, then pops to a
 * random 1 to 2 times scale and shrinks to zero over 0.3 s. It then jumps to a random local spot
 * within ±0.75 on each axis and repeats.
 */
using UnityEngine;
using DG.Tweening;

namespace Minevo.World {
	public class TwincleEffect : MonoBehaviour {
		void Start () {
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddDestroyOnEvent(EventList.LostRainbowRing, gameObject);
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddDestroyOnEvent(EventList.Reset, gameObject);
		}
	}

	public class TwincleEffect_Child : MonoBehaviour {
		private Tween delay;
		private Sequence sequence;
		private float randomMin = -0.75f;
		private float randomMax = 0.75f;
		private float duration = 0.3f;
		
		// Use this for initialization
		void Start () {
			delay = DOVirtual.DelayedCall(Random.Range(0f, 1f), PlayScale).Play();
		}

		private void PlayScale() {
			sequence = DOTween.Sequence();
			
			sequence.Append(transform.DOScale(1f * Random.Range(1f, 2f), duration * 0.5f));
			sequence.Append(transform.DOScale(0f, duration * 0.5f));
			sequence.OnComplete(() => {
				RandomTranslate();
				PlayScale();
			});
			
			sequence.Play();
		}

		private void RandomTranslate() {
			var p = transform.localPosition;
			
			p.x = Random.Range(randomMin, randomMax);
			p.y = Random.Range(randomMin, randomMax);
			
			transform.localPosition = p;
		}

		/// <summary>
		/// Killing both tweens stops the endless chain from touching a destroyed transform.
		/// </summary>
		void OnDestroy() {
			if(delay != null) delay.Kill();
			if(sequence != null) sequence.Kill();
		}
	}
}
