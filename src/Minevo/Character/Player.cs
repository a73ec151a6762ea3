using UnityEngine;
using System;
using Minevo.Common;

namespace Minevo.Character {
	public class Player : MonoBehaviour {

		#region Variables
		public Horizontal side;

		[NonSerialized] public bool isAlive = true;
		[NonSerialized] public bool hasStar;

		[NonSerialized] public PlayerStateController state;
		[NonSerialized] public PlayerCollision collision;

		[NonSerialized] public TweenDictionary tweens = new TweenDictionary();

		/// <summary>
		/// Index into WorldData.playerConstPositions: 0 and 1 are the left player's lanes, 2 and 3
		/// the right player's.
		/// </summary>
		[NonSerialized] public int lane;
		#endregion

		#region Unity Methods
		void Awake() {
			state = GetComponentInChildren<PlayerStateController>();
			collision = GetComponent<PlayerCollision>();
		}

		/// <summary>
		/// Each half of the screen steers its own player, and only during play.
		/// </summary>
		void Update() {
			if(MainPlay.Instance.currentState != MainPlay.State.Play) return;
			if(!Input.GetMouseButtonDown(0)) return;

			Horizontal touchSide = Input.mousePosition.x < UnityEngine.Screen.width / 2
				? Horizontal.Left : Horizontal.Right;
			if(touchSide != side) return;

			state.ChangeState((int)PlayerStateIndex.Jump);
		}
		#endregion

		#region Method
		/// <summary>
		/// The object follows the player, as the barrier and the twinkle effect do.
		/// </summary>
		public void Attachment(GameObject target) {
			target.transform.SetParent(transform, false);
			target.transform.localPosition = Vector3.zero;
		}

		/// <summary>
		/// The barrier takes the hit while the player has the star; its listeners undo the ring.
		/// </summary>
		public void AddDamage() {
			if(hasStar) {
				EventDispatcher.Instance.CallEvent(EventList.LostRainbowRing);
				return;
			}

			state.ChangeState((int)PlayerStateIndex.Death);
		}
		#endregion

	}
}
