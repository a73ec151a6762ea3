using UnityEngine;
using DG.Tweening;

namespace Minevo.Character {
	#region State_Jump
	public class PlayerState_Jump : PlayerState_Base {
		#region Variables
		float jumpDuration = 0.2f;
		#endregion

		#region Method
		/// <summary>
		/// Jumps to the other lane of the same side (0 and 1, or 2 and 3), then idles.
		/// </summary>
		public override void OnEnter(int prev) {
			SEManager.Instance.Play(SE.Player_Jump);
			anim.ChangeBodyAnim(PlayerBodyAnimIndex.Jump, false);

			if(controller.lane % 2 == 0) {
				controller.lane++;
			} else {
				controller.lane--;
			}

			Tween move = controller.transform.DOMoveX(WorldData.playerConstPositions[controller.lane].x,
				jumpDuration).OnComplete(() => {
					stateController.ChangeState((int)PlayerStateIndex.Idle);
				});
			move.Play();

			controller.tweens.Add("move", move);
		}

		/// <summary>
		/// A press during the jump is ignored.
		/// </summary>
		public override bool CanChangeNext(int next) {
			return next != (int)PlayerStateIndex.Jump;
		}

		public override void OnExit(int next) {
			anim.ChangeBodyAnim(PlayerBodyAnimIndex.Idle, true);
		}
		#endregion

	}
	#endregion
}
