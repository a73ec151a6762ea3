/*
 * Grows the sprite to maxScale while fading it to transparent over lifeTime seconds, then destroys
 * its own GameObject once both tweens finish.
 */
using UnityEngine;
using DG.Tweening;

namespace Minevo.Field {
	public class ScoreAdditionEffect : MonoBehaviour {
		public float maxScale = 1.5f;
		public float lifeTime = 0.2f;
		
		void Start () {
			Sequence sequence = DOTween.Sequence();
			sequence.Append(transform.DOScale(maxScale, lifeTime));
			sequence.Join(GetComponent<SpriteRenderer>().DOFade(0f, lifeTime));
			sequence.OnComplete(() => Destroy(gameObject));
			sequence.SetAutoKill().Play();
		}
	}
}
