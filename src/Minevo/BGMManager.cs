/*
 * Drives three audio sources from game events. The main and invincible tracks play together from
 * the tutorial close, and switching between them is done by volume alone. The rain track's volume
 * moves by DOTween fades, and rainFade tracks the running one so a new rain fade replaces it.
 * Start registers each handler with EventDispatcher, bound to this GameObject.
 */
using UnityEngine;
using DG.Tweening;

namespace Minevo
{
    public class BGMManager : MonoBehaviour
    {
        [SerializeField] private AudioSource main = null;
        [SerializeField] private AudioSource invincible = null;
        [SerializeField] private AudioSource rain = null;

        // 雨音の変化用 フェードが重複しないように保持
        private Tween rainFade = null;

        private void Start()
        {
            EventDispatcher.Instance.AddActionOnEvent(EventList.CloseTutorial, OnCloseTutorial, this.gameObject);
            EventDispatcher.Instance.AddActionOnEvent(EventList.StartGacha, OnStartGacha, this.gameObject);
            EventDispatcher.Instance.AddActionOnEvent(EventList.ShowGachaResult, OnShowGachaResult, this.gameObject);
            EventDispatcher.Instance.AddActionOnEvent(EventList.GetRainbowRing, OnGetRainbow, this.gameObject);
            EventDispatcher.Instance.AddActionOnEvent(EventList.LostRainbowRing, OnLostRainbow, this.gameObject);
            EventDispatcher.Instance.AddActionOnEvent(EventList.Miss, OnMiss, this.gameObject);
            EventDispatcher.Instance.AddActionOnEvent(EventList.Reset, OnReset, this.gameObject);
        }

        private void OnCloseTutorial()
        {
            // 音量
            main.volume = 1f;
            // 再生
            main.Play();

            // The invincible and rain tracks start playing while muted, so later volume changes
            // keep them in step with main instead of restarting them.
            invincible.volume = 0f;
            invincible.Play();

            rain.volume = 0f;
            rain.Play();

            // 雨音フェード
            PlayRainFade(1f, 0.75f);
        }

        private void PlayRainFade(float endVolumeValue, float duration, float delay = 0f)
        {
            // 雨音フェードが動作中なら停止
            if(rainFade != null)
            {
                // Killing the old tween stops two fades from writing the rain volume at once. The
                // new tween is stored right after, so the reference never keeps pointing at the
                // killed one.
                rainFade.Kill();
            }

            // 再生
            rainFade = rain.DOFade(endVolumeValue, duration);
            rainFade.OnComplete(() => {
                // 終了後雨音フェードの参照を削除
                rainFade = null;
            });

            if(delay != 0){
                rainFade.SetDelay(delay);
            }

            rainFade.Play();
        }

        private void OnStartGacha()
        {
            // メインは聞こえないように
            main.volume = 0f;

            PlayRainFade(0f, 0.5f);
        }

        private void OnShowGachaResult()
        {
            // メインは聞こえないように
            main.volume = 0f;
            // 遅延させてから音量をフェードで戻す
            main.DOFade(1f, StaticSetting.commonFadeDuration).SetDelay(2.8f).Play();
            // This uses the same 2.8 second delay as main's fade, so both tracks come back
            // together.
            PlayRainFade(1f, 0.75f, 2.8f);
        }

        private void OnGetRainbow()
        {
            // 無敵BGMに切り替え
            main.volume = 0f;
            // Both tracks are already playing, so swapping their volumes switches tracks without a
            // restart.
            invincible.volume = 1f;
        }

        private void OnLostRainbow()
        {
            // メインBGMに戻す
            main.volume = 1f;
            invincible.volume = 0f;
        }

        private void OnMiss()
        {
            // フェード後止める
            main.DOFade(0f, StaticSetting.commonFadeDuration)
            .OnComplete(() =>
            {
                main.Stop();
                // Volume goes back to 1 after stopping so the next Play is audible; the rain track
                // is not stopped here.
                main.volume = 1f;
                invincible.Stop();
            }).Play();
        }

        // リトライ時に再生し直す
        private void OnReset()
        {
            main.volume = 1f;
            main.Play();

            invincible.volume = 0;
            invincible.Play();
        }
    }
}
