/*
 * Waiting state before birth: "birth" is set but frozen at time scale 0, and the skeleton is made
 * fully transparent, so the fire is not seen. OnExit restores both speed and opacity.
 */
using UnityEngine;
using Spine.Unity;

namespace Minevo.Character
{
    public class FireState_Idle : FireState_Base
    {
        public FireState_Idle() : base()
        {
            
        }

        public override void OnEnter(int prev)
        {
            anim.sAnim.state.SetAnimation(0, "birth", false);

            anim.sAnim.timeScale = 0f;

            anim.sAnim.skeleton.SetColor(Color.clear);


        }

        public override void OnExit(int next)
        {
            anim.sAnim.timeScale = 1f;

            anim.sAnim.skeleton.SetColor(Color.white);
        }
    }
}
