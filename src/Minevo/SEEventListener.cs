/*
 * Maps game events to sound effects played through the SEManager on the same GameObject. Opening
 * menus and starting the gacha use the enter sound, and closing menus uses the back sound. Rainbow
 * ring spawn and pickup each have their own sound, and game over plays a smoke sound after a 0.3
 * second delay. Awake caches the manager before Start registers every handler with
 * EventDispatcher, bound to this GameObject.
 */
using UnityEngine;
using DG.Tweening;

namespace Minevo
{
    public class SEEventListener : MonoBehaviour
    {
        private SEManager manager;

        private void Awake()
        {
            manager = GetComponent<SEManager>();
        }

        private void Start()
        {
            EventDispatcher.Instance.AddActionOnEvent(EventList.ShowCharacterSelect, OnShowCharacterSelect, this.gameObject);
            EventDispatcher.Instance.AddActionOnEvent(EventList.CloseCharacterSelect, OnCloseCharacterSelect, this.gameObject);
            EventDispatcher.Instance.AddActionOnEvent(EventList.ShowGacha, OnShowGacha, this.gameObject);
            EventDispatcher.Instance.AddActionOnEvent(EventList.CloseGacha, OnCloseGacha, this.gameObject);
            // StartGacha also starts BGMManager's rain fade; here it only adds the enter sound.
            EventDispatcher.Instance.AddActionOnEvent(EventList.StartGacha, OnStartGacha, this.gameObject);
            EventDispatcher.Instance.AddActionOnEvent(EventList.SpawnRainbowRing, OnSpawnRainbow, this.gameObject);
            EventDispatcher.Instance.AddActionOnEvent(EventList.GetRainbowRing, OnGetRainbow, this.gameObject);
            EventDispatcher.Instance.AddActionOnEvent(EventList.GameOver, OnGameOver, this.gameObject);
        }

        // キャラセレ
        private void OnShowCharacterSelect()
        {
            manager.Play(SE.Button_Enter);
        }

        private void OnCloseCharacterSelect()
        {
            manager.Play(SE.Button_Back);
        }

        // ガチャ
        private void OnShowGacha()
        {
            manager.Play(SE.Button_Enter);
        }

        private void OnCloseGacha()
        {
            manager.Play(SE.Button_Back);
        }

        // ガチャ開始
        private void OnStartGacha()
        {
            manager.Play(SE.Button_Enter);
        }

        // 虹リング出現
        private void OnSpawnRainbow()
        {
            manager.Play(SE.AppearRainbow);
        }

        // 虹リングを取得
        private void OnGetRainbow()
        {
            manager.Play(SE.GetRainbow);
        }

        // GameOver
        private void OnGameOver()
        {
            // DelayedCall builds a tween that Play starts, so the smoke sound lands 0.3 seconds
            // after the GameOver event.
            DOVirtual.DelayedCall(0.3f, () => {
                manager.Play(SE.Smoke);
            }).Play();
        }
    }
}
