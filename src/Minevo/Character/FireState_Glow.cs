/*
 * Birth state, entered under Index.Grow. It plays the one-shot "birth" animation at the table
 * speed rate with an appear sound, and moves to Fall when a Spine animation completes.
 */
using UnityEngine;
using Spine.Unity;
using Minevo.Level;

namespace Minevo.Character
{
    public class FireState_Glow : FireState_Base
    {
        public FireState_Glow() : base()
        {
            
        }

        public override void OnEnter(int prev)
        {
            anim.sAnim.state.SetAnimation(0, "birth", false);

            // The rate scales playback speed: at a rate of 2 the birth plays twice as fast.
            anim.sAnim.state.TimeScale = 1f * SingletonMonoBehaviour<TableSpeedAdjustment>.Instance.rate;

            // Added on each enter and removed in OnExit, so entering this state again never stacks
            // a second handler.
            anim.sAnim.state.Complete += ToNext;

            SingletonMonoBehaviour<SEManager>.Instance.Play(SE.AppearFire);
        }

        private void ToNext(Spine.TrackEntry track)
        {
            stateController.ChangeState((int)FireState.Index.Fall, false);
        }

        public override void Pause()
        {
            anim.sAnim.state.TimeScale = 0f;
        }

        public override void Resume()
        {
            anim.sAnim.state.TimeScale = 1f * SingletonMonoBehaviour<TableSpeedAdjustment>.Instance.rate;
        }

        public override void OnExit(int next)
        {
            // Resets the speed to 1 so the Fall animation does not inherit the birth rate.
            anim.sAnim.state.TimeScale = 1f;

            anim.sAnim.state.Complete -= ToNext;
        }
    }
}
