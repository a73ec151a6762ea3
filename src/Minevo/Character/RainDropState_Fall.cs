/*
 * Falling state of a rain drop. It keeps the "hit" animation frozen, and on request squashes the
 * skeleton's transform to 0.8 and springs it elastically to 1.15. PlayAnimation is called from
 * RainDropCollision when the drop enters an animation trigger area. The wobble timing is divided
 * by the table speed rate, so faster tables wobble faster.
 */
using UnityEngine;
using Spine.Unity;
using DG.Tweening;
using Minevo.Level;

namespace Minevo.Character
{
    public class RainDropState_Fall : RainDropState_Base
    {
        Sequence seq;
        float maxScale = 1.15f;
        /// <summary>
        /// Base durations in seconds at a rate of 1: 0.5 s for the squash and 1.5 s for the elastic
        /// spring.
        /// </summary>
        float duration = 0.5f;
        float elasticDuration = 1.5f;

        
        public RainDropState_Fall() : base()
        {
            
        }

        private void Start()
        {
            seq = DOTween.Sequence();

            seq.Append(anim.sAnim.transform.DOScale(0.8f, duration).SetEase(Ease.Linear));

            seq.Append(anim.sAnim.transform.DOScale(Vector3.one * maxScale, elasticDuration).SetEase(Ease.OutElastic));

            seq.SetAutoKill();
        }

        public override void OnEnter(int prev)
        {
            anim.sAnim.state.SetAnimation(0, "hit", false);
            // Time scale 0 holds the drop on the first frame of "hit" until the Hit state restarts
            // the animation at normal speed.
            anim.sAnim.state.TimeScale = 0f;
        }

        public void PlayAnimation()
        {
            // The wobble still running, from the spawn or an earlier trigger, gives way.
            if (seq != null) seq.Kill(false);

            seq = DOTween.Sequence();

            // At a rate of 2 the squash takes 0.25 s and the spring 0.75 s, instead of 0.5 s and
            // 1.5 s.
            seq.Append(anim.sAnim.transform.DOScale(0.8f, duration / SingletonMonoBehaviour<TableSpeedAdjustment>.Instance.rate).SetEase(Ease.Linear));

            seq.Append(anim.sAnim.transform.DOScale(Vector3.one * maxScale, elasticDuration / SingletonMonoBehaviour<TableSpeedAdjustment>.Instance.rate).SetEase(Ease.OutElastic));

            seq.SetAutoKill();

            seq.Play();
        }

        public override void OnExit(int next)
        {
            
        }
    }
}
