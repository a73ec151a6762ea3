/*
 * When the player enters a rainbow ring, raises the GetRainbowRing event and destroys the ring;
 * trigger-area entries do nothing.
 */
using UnityEngine;

namespace Minevo.Character {
	public class RainbowRingCollision : FallingObjectCollisionBase
	{

		protected override void OnTriggerEnterPlayer (Player player) {
			SingletonMonoBehaviour<EventDispatcher>.Instance.CallEvent (EventList.GetRainbowRing);
			Destroy (gameObject);
		}

		protected override void OnTriggerEnterTriggerArea (Collider2D other) {
		}
	}
}
