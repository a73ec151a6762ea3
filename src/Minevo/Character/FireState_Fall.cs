/*
 * Falling state of a fire: loops the "fire" animation and turns the collision on only for as long
 * as this state lasts, so the fire can be collected only while it falls. Pause freezes the Spine
 * time scale, and Resume sets it back to 1.
 */
using UnityEngine;
using Spine.Unity;

namespace Minevo.Character
{
    public class FireState_Fall : FireState_Base
    {
        public FireState_Fall() : base()
        {
            
        }

        public override void OnEnter(int prev)
        {
            anim.sAnim.state.SetAnimation(0, "fire", true);

            controller.collision.enabled = true;
        }

        public override void Pause()
        {
            anim.sAnim.state.TimeScale = 0f;
        }

        public override void Resume()
        {
            anim.sAnim.state.TimeScale = 1f;
        }

        public override void OnExit(int next)
        {
            stateController.controller.collision.enabled = false;
        }
    }
}
