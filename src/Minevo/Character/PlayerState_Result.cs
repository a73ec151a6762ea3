/*
 * Result state: on entry it moves the player to its side's result position and loops the idle
 * animation. CanChangeNext refuses every next state.
 */
using UnityEngine;

namespace Minevo.Character {
	#region State_Result
	public class PlayerState_Result : PlayerState_Base {
		#region Method
		public override void OnEnter(int prev) {
			if(controller.side == Horizontal.Right) {
				controller.transform.position = WorldData.playerResultPosition_R;
			} else {
				controller.transform.position = WorldData.playerResultPosition_L;
			}

			anim.ChangeBodyAnim(PlayerBodyAnimIndex.Idle, true);
		}

		/// <summary>
		/// Only the forced change on Reset leaves the result.
		/// </summary>
		public override bool CanChangeNext(int next) {
			return false;
		}
		#endregion

	}
	#endregion
}
