using UnityEngine;
using DG.Tweening;

namespace Minevo.Character {
	#region State_Standby
	public class PlayerState_Standby : PlayerState_Base {
		#region Variables
		float moveDuration = 0.5f;
		#endregion

		#region Method
		/// <summary>
		/// Walks to the side's outer lane, then idles. The move is kept under "move" so a reset
		/// kills it.
		/// </summary>
		public override void OnEnter(int prev) {
			anim.ChangeBodyAnim(PlayerBodyAnimIndex.Idle, true);

			controller.lane = controller.side == Horizontal.Left ? 0 : 3;

			Tween move = controller.transform.DOMove(WorldData.playerConstPositions[controller.lane],
				moveDuration).OnComplete(() => {
					stateController.ChangeState((int)PlayerStateIndex.Idle);
				});
			move.Play();

			controller.tweens.Add("move", move);
		}

		public override bool CanChangeNext(int next) {
			return next != (int)PlayerStateIndex.Jump;
		}
		#endregion

	}
	#endregion
}
