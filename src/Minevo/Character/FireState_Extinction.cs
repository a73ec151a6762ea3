/*
 * Final state of a fire: records the fire as the game-over cause, fades its Spine skeleton out and
 * then destroys the whole fire.
 */
using UnityEngine;
using Spine.Unity;
using DG.Tweening;

namespace Minevo.Character
{
    public class FireState_Extinction : FireState_Base
    {
        /// <summary>
        /// Length of the fade in seconds.
        /// </summary>
        float lifeTime = 1f;



        public FireState_Extinction() : base()
        {
            
        }


        /// <summary>
        /// Records the burnt-out fire and its side before the fade starts, unless a cause is
        /// recorded already.
        /// </summary>
        public override void OnEnter(int prev)
        {
            SetGameOverState();


            // Tweens the skeleton's alpha to 0 over 1 s with an InSine ease, so the fade starts
            // slowly. Completion destroys the root Fire object, not only this state's gameObject.
            DOTween.ToAlpha(() => anim.sAnim.skeleton.GetColor(), 
                            color => anim.sAnim.skeleton.SetColor(color), 
                            0f, lifeTime)
                .SetEase(Ease.InSine)
                .OnComplete(() => {

                    Destroy(controller.gameObject);
                })
                .SetAutoKill().Play();
        }




        private void SetGameOverState()
        {
            // The first recorded cause wins: the type and side are written only while gameOverType
            // is still None.
            if (SingletonMonoBehaviour<MainPlay>.Instance.gameOverType != MainPlay.GameOverType.None) return;

            SingletonMonoBehaviour<MainPlay>.Instance.gameOverType = MainPlay.GameOverType.Fire;

            SingletonMonoBehaviour<MainPlay>.Instance.gameOverSide = controller.side;
        }
    }
}
