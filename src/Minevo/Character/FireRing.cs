/*
 * Draws the ring sprite behind a fire and animates it from the fire's state. The sprite is picked
 * from the same character-id and side table as the fire's skin, then kept transparent until the
 * fire enters Grow. At Grow the ring flashes and then pulses forever. At Extinction it bursts and
 * fades out. State changes are observed by polling FireState.currentIndex, not through callbacks.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UniRx;

namespace Minevo.Character
{
    public class FireRing : MonoBehaviour
    {
        Fire controller;

        SpriteRenderer sRenderer;

        /// <summary>
        /// Filled in the Inspector in the order of SpriteType, since GetSprite indexes it with
        /// those values.
        /// </summary>
        [SerializeField]
        private List<Sprite> spriteList = new List<Sprite>();

        Sequence idle;
        Sequence flash;
        /// <summary>
        /// Durations are in seconds, and scales are uniform multipliers of the ring's transform.
        /// </summary>
        float idleDuration = 0.25f;
        float baseScale = 1f;
        float idleMaxScale = 1.2f;

        float flashMaxScale = 2f;
        float flashDuration = 0.15f;
        float flashDestroyDuration = 0.25f;

        
        private enum SpriteType
        {
            Black = 0, Orange, Pink, Red, Yellow
        }




        private void Start()
        {
            controller = GetComponentInParent<Fire>();

            sRenderer = GetComponent<SpriteRenderer>();
            // The ring stays invisible until Flash sets it to white.
            sRenderer.color = Color.clear;
            sRenderer.sprite = GetSprite();


            // UniRx checks currentIndex every frame and emits only when it changes, as well as the
            // first value seen. AddTo ends the subscription when this gameObject is destroyed.
            this.ObserveEveryValueChanged(_ => controller.state.currentIndex)
                .Subscribe(nextStateIndex => {

                    OnChangeFireState(nextStateIndex);

                }).AddTo(gameObject);
        }



        /// <summary>
        /// Only Grow and Extinction have an effect; the other states leave the ring as it is.
        /// </summary>
        private void OnChangeFireState(int next)
        {
            if(next == (int)FireState.Index.Grow)
            {
                Flash();
            }


            if(next == (int)FireState.Index.Extinction)
            {
                FlashDestroy();
            }
        }

        /// <summary>
        /// Mirrors FireAnimation.GetSkinName, so the ring colour matches the fire skin. For
        /// example, id 16 on the right gives Black. Ids outside the listed five give Red on the
        /// right and Yellow on the left.
        /// </summary>
        private Sprite GetSprite()
        {
            int id = PlayerData.GetValue(PlayerDataType.CharacterID);
            Horizontal side = controller.side;


            if (id == 7)
            {
                if (side == Horizontal.Right)
                {
                    return spriteList[(int)SpriteType.Black];
                }
                else
                {
                    return spriteList[(int)SpriteType.Orange];
                }
            }
            if (id == 16)
            {
                if (side == Horizontal.Right)
                {
                    return spriteList[(int)SpriteType.Black];
                }
                else
                {
                    return spriteList[(int)SpriteType.Pink];
                }
            }
            if (id == 17)
            {
                if (side == Horizontal.Right)
                {
                    return spriteList[(int)SpriteType.Orange];
                }
                else
                {
                    return spriteList[(int)SpriteType.Yellow];
                }
            }
            if (id == 18)
            {
                if (side == Horizontal.Right)
                {
                    return spriteList[(int)SpriteType.Orange];
                }
                else
                {
                    return spriteList[(int)SpriteType.Black];
                }
            }
            if (id == 19)
            {
                if (side == Horizontal.Right)
                {
                    return spriteList[(int)SpriteType.Pink];
                }
                else
                {
                    return spriteList[(int)SpriteType.Yellow];
                }
            }

            if (side == Horizontal.Right)
            {
                return spriteList[(int)SpriteType.Red];
            }
            else
            {
                return spriteList[(int)SpriteType.Yellow];
            }
        }

        /// <summary>
        /// One pulse goes up to 1.2x in 0.25 s and back in 0.25 s. SetLoops(-1) repeats it without
        /// end until it is killed.
        /// </summary>
        private void PlayIdle()
        {
            idle = DOTween.Sequence();

            idle.Append(transform.DOScale(idleMaxScale, idleDuration));

            idle.Append(transform.DOScale(baseScale, idleDuration));

            idle.SetLoops(-1).Play();
        }


        /// <summary>
        /// The ring grows to 2x and returns to base size in 0.15 s each, 0.3 s in all. Only when
        /// that completes does the endless idle pulse begin.
        /// </summary>
        private void Flash()
        {
            sRenderer.color = Color.white;

            flash = DOTween.Sequence();

            flash.Append(transform.DOScale(flashMaxScale, flashDuration));

            flash.Append(transform.DOScale(baseScale, flashDuration));

            flash.OnComplete(() => {

                PlayIdle();

            }).SetAutoKill().Play();
        }


        /// <summary>
        /// Kill(false) stops the flash and the pulse without jumping to their ends, so no pulse
        /// starts afterwards. The scale is then reset so the burst to 2x, fading over 0.25 s,
        /// always starts from base size.
        /// </summary>
        private void FlashDestroy()
        {
            if (flash != null) flash.Kill(false);
            idle.Kill(false);

            transform.localScale = Vector3.one * baseScale;

            var seq = DOTween.Sequence();

            seq.Append(transform.DOScale(flashMaxScale, flashDestroyDuration));

            seq.Join(sRenderer.DOFade(0f, flashDestroyDuration));

            seq.SetAutoKill().Play();
        }

        /// <summary>
        /// Stops any flash or pulse still running, so no tween keeps driving this transform once
        /// the ring is gone.
        /// </summary>
        private void OnDestroy()
        {
            if (flash != null) flash.Kill(false);
            if (idle != null) idle.Kill(false);
        }
    }
}
