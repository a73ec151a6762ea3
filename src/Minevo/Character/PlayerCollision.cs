/*
 * Turns 2D trigger contacts into player reactions. A collider tagged Obstacle calls
 * Player.AddDamage, unless the debug invincible flag is set or the player is already dead.
 */
using UnityEngine;
using Minevo.DebugScript;

namespace Minevo.Character {
	public class PlayerCollision : MonoBehaviour {

		#region Variables
		Player controller;
		#endregion

		#region Unity Methods
		void Start() {
			controller = GetComponent<Player>();
		}
		#endregion

		#region Physical Methods
		void OnTriggerEnter2D(Collider2D other) {
			if(other.tag == "Obstacle") {
				OnEnterObstacle(other);
				return;
			}

			if(other.tag == "Item") {
				OnEnterItem(other);
				return;
			}
		}
		#endregion

		#region Collision Methods
		void OnEnterObstacle(Collider2D other) {
			if(DebugManager.invincible) return;
			// A player that is no longer alive takes no further damage from obstacles.
			if(!controller.isAlive) return;

			controller.AddDamage();
		}

		void OnEnterItem(Collider2D other) {

		}
		#endregion

	}
}
