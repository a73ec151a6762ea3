/*
 * Hit state: plays "hit" once at normal speed with the player-hit sound, and destroys the whole
 * rain drop when the Spine state reports a completed animation.
 */
using UnityEngine;
using Spine.Unity;

namespace Minevo.Character
{
    public class RainDropState_Hit : RainDropState_Base
    {
        public RainDropState_Hit() : base()
        {
            
        }

        public override void OnEnter(int prev)
        {
            anim.sAnim.state.SetAnimation(0, "hit", false);

            anim.sAnim.state.TimeScale = 1f;

            SingletonMonoBehaviour<SEManager>.Instance.Play(SE.Player_Hit);




            anim.sAnim.state.Complete += (Spine.TrackEntry track) => {

                Destroy(controller.gameObject);
            };
        }
    }
}
