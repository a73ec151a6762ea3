/*
 * Shows the score on a TextMesh. The text follows every score change that PlayerData reports, the
 * mesh fades in on StartPlay and out on GameOver, and each AddScore event spawns an effect and
 * pulses the scale. The pulse grows to animationMaxScale times the starting scale and back, with
 * each half taking half of animationDuration.
 */
using UnityEngine;
using DG.Tweening;

namespace Minevo.World
{
    /// <summary>
    /// テキストメッシュに現在のスコアを反映させるスクリプト
    /// </summary>
    public class ScoreTM : MonoBehaviour
    {
        // 非表示フラグ
        bool isHide = true;

        // テキストメッシュ コンポーネント
        TextMesh textMesh;

        // 初期スケール
        Vector3 initialScale;

        /// <summary>
        /// Spawned at this object's position, under the same parent, on every AddScore event.
        /// </summary>
        public GameObject effectPrefab;

        public float fadeDuration = 1f;
        public float animationMaxScale = 1.4f;
        public float animationDuration = 0.4f;

        /// <summary>
        /// initialScale is taken here so that every pulse returns to the scale set in the scene,
        /// even when a pulse starts in the middle of another.
        /// </summary>
        void Start()
        {
            // コンポーネントの取得
            textMesh = transform.GetComponent<TextMesh>();
            // 初期スケールを取得
            initialScale = transform.localScale;

            // イベントの購読
            SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.StartPlay, Appear, gameObject);
            SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.AddScore, BeginAnimation, gameObject);
            SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.GameOver, Hide, gameObject);

            // スコアの反応登録
            PlayerData.AddActionOnPlayerDataReaction(PlayerDataType.Score, OnScoreReaction, gameObject);
        }

        // 表示させる
        void Appear()
        {
            // Fades alpha to 1 over fadeDuration; only alpha changes and the RGB values stay as
            // they are.
            CreateFadeTween(1f).Play();
        }

        // 隠す
        void Hide()
        {
            CreateFadeTween(0f).Play();
        }

        // スコアに反応して更新する
        void OnScoreReaction(int score)
        {
            // The text is the plain integer, with no padding or separators.
            textMesh.text = score.ToString();
        }

        /// <summary>
        /// フェードのTweenを作る
        /// </summary>
        private Tween CreateFadeTween(float endValue)
        {
            return
            DOTween.ToAlpha(
              () => { return textMesh.color; },
              (newColor) =>
              {
                  textMesh.color = newColor;
              },
              endValue,
              fadeDuration)
              .OnComplete(() => { isHide = !isHide; }).SetAutoKill();
        }

        // アニメーション開始
        private void BeginAnimation()
        {

            // エフェクト
            Instantiate(effectPrefab, transform.position, Quaternion.identity, transform.parent);

            Sequence sequence = DOTween.Sequence();

            // Example with the defaults: the scale goes to 1.4 times the initial scale in 0.2
            // seconds and then back in 0.2 seconds.
            sequence.Append(transform.DOScale(initialScale * animationMaxScale, animationDuration * 0.5f))
                    .Append(transform.DOScale(initialScale, animationDuration * 0.5f))
                    .SetAutoKill()
                    .Play();
        }
    }

}
