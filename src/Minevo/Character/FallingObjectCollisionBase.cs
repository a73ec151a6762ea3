/*
 * Routes 2D trigger contacts by the other collider's tag to overridable hooks, so subclasses react
 * only to players and trigger areas.
 */
using UnityEngine;

namespace Minevo.Character
{
	public class FallingObjectCollisionBase : MonoBehaviour
	{
		protected virtual void OnTriggerEnter2D(Collider2D other)
		{
			// Obstacle, Item and any other tag call no hook.
			if (other.tag == "Obstacle") {
				return;
			} else if (other.tag == "Item") {
				return;
			} else if (other.tag == "Player") {
				OnTriggerEnterPlayer (other.GetComponent<Player> ());
				return;
			} else if (other.tag == "TriggerArea") {
				OnTriggerEnterTriggerArea (other);
				return;
			}
		}

		protected virtual void OnTriggerEnterPlayer(Player player)
		{

		}

		protected virtual void OnTriggerEnterTriggerArea(Collider2D other)
		{

		}
	}
}
