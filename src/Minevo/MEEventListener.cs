/*
 * Plays music effects through the MEManager on the same GameObject in response to game events.
 * StartPlay plays a fanfare, DisplayResult plays a new record or game over jingle depending on
 * PlayerData.isNewRecord, and ShowGachaResult plays the gacha jingle after a short delay.
 */
using UnityEngine;
using DG.Tweening;

namespace Minevo
{
    public class MEEventListener : MonoBehaviour
    {
        private MEManager manager;

        private void Awake()
        {
            // MEManager must be on this same GameObject. Awake caches it before Start registers
            // the handlers that use it.
            manager = GetComponent<MEManager>();
        }

        private void Start()
        {
            EventDispatcher.Instance.AddActionOnEvent(EventList.StartPlay, OnStartPlay, this.gameObject);
            EventDispatcher.Instance.AddActionOnEvent(EventList.DisplayResult, OnResult, this.gameObject);
            EventDispatcher.Instance.AddActionOnEvent(EventList.ShowGachaResult, OnStartGacha, this.gameObject);
        }

        // スタート(ファンファーレ)
        private void OnStartPlay()
        {
            manager.Play(ME.StartPlay);
        }

        // ゲームオーバー or リザルト
        private void OnResult()
        {
            if(PlayerData.isNewRecord)
            {
                // リザルトnewRecord
                manager.Play(ME.NewRecord);
            }
            else
            {
                // リザルトGameOver
                manager.Play(ME.GameOver);
            }
        }

        // ガチャ
        private void OnStartGacha()
        {
            // ガチャボタンのSEと重ならないよう少し遅らせる
            DOVirtual.DelayedCall(0.3f, () => {
                manager.Play(ME.Gacha);
            }).Play();
        }
    }
}
