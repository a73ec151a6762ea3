/*
 * Title state: on entry it puts the player at its side's title position and loops the idle
 * animation. CanChangeNext allows only Standby.
 */
using UnityEngine;

namespace Minevo.Character {
	#region State_Title
	public class PlayerState_Title : PlayerState_Base {
		#region Method
		public override void OnEnter(int prev) {
			if(controller.side == Horizontal.Right) {
				controller.transform.position = WorldData.playerTitlePosition_R;
			} else {
				controller.transform.position = WorldData.playerTitlePosition_L;
			}

			anim.ChangeBodyAnim(PlayerBodyAnimIndex.Idle, true);
		}

		/// <summary>
		/// The title only leads to Standby, when play starts.
		/// </summary>
		public override bool CanChangeNext(int next) {
			return next == (int)PlayerStateIndex.Standby;
		}
		#endregion

	}
	#endregion
}
