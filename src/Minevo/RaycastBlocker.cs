/*
 * Blocks UI input by turning on raycastTarget of an Image on this object, so the image catches
 * raycasts while the flag is on. SetBlock switches the flag directly. BlockSeconds and BlockFrames
 * turn it on, wait, and turn it off through a coroutine that is kept in blocking. With isForce
 * true, a running timed block is stopped and replaced; with isForce false, the call does nothing
 * while one runs. blocking is null whenever no timed block is running.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace Minevo
{
    /// <summary>
    /// インスタンスは作らず
    /// 入力をブロックしたいときはBlockメソッドを呼ぶ
    /// </summary>

    public class RaycastBlocker : SingletonMonoBehaviour<RaycastBlocker>
    {
        // ブロック用の画像を保持
        Image blockerImage;

        // コルーチン
        IEnumerator blocking;

        /// <summary>
        /// Requires an Image on the same GameObject; blocking starts off.
        /// </summary>
        protected override void Initialize()
        {
            // コンポーネントを取得
            blockerImage = GetComponent<Image>();

            // 入力無視
            blockerImage.raycastTarget = false;
        }

        public bool IsBlocking
        {
            // Reports the flag itself, so it is true both after SetBlock(true) and during a timed
            // block.
            get { return blockerImage.raycastTarget; }
        }

        /// <summary>
        /// ブロックオブジェクトを 有効/無効 にする
        /// isForce が false の場合、すでにブロック処理中は
        /// 何もしない
        /// </summary>
        /// <param name="isEnabled"></param>
        /// <param name="isForce"></param>
        public void SetBlock(bool isEnabled, bool isForce = true)
        {
            if (blocking != null)
            {
                if (!isForce)
                {
                    return;
                }

                StopCoroutine(blocking);
                // Cleared so that later non-forced calls are not refused because of a stopped
                // coroutine.
                blocking = null;
            }

            // ブロックの有効/無効を反映
            blockerImage.raycastTarget = isEnabled;
        }

        /// <summary>
        /// 指定した秒数だけブロックを有効にする
        /// isForce が false の場合、すでにブロック処理中は
        /// 何もしない
        /// </summary>
        /// <param name="seconds"></param>
        /// <param name="isForce"></param>
        public void BlockSeconds(float seconds, bool isForce = true)
        {
            if (blocking != null)
            {
                if (!isForce)
                {
                    return;
                }

                // The stopped coroutine never reaches its own cleanup; the new coroutine turns the
                // block on again as soon as it starts below.
                StopCoroutine(blocking);
            }

            blocking = CreateBlockingSeconds(seconds);

            // StartCoroutine runs the body up to its first yield right away, so the block is
            // already on when this method returns.
            StartCoroutine(blocking);
        }

        /// <summary>
        /// 指定したフレーム数だけブロックを有効にする
        /// isForce が false の場合、すでにブロック処理中は
        /// 何もしない
        /// </summary>
        /// <param name="frames"></param>
        /// <param name="isForce"></param>
        public void BlockFrames(int frames, bool isForce = true)
        {
            if (blocking != null)
            {
                if (!isForce)
                {
                    return;
                }

                StopCoroutine(blocking);
            }

            blocking = CreateBlockingFrames(frames);

            StartCoroutine(blocking);
        }

        /// <summary>
        /// 指定した秒数をブロックするコルーチン
        /// </summary>
        /// <param name="seconds"></param>
        IEnumerator CreateBlockingSeconds(float seconds)
        {
            blockerImage.raycastTarget = true;

            // WaitForSeconds uses scaled time, so a time scale of 0 keeps the block on.
            yield return new WaitForSeconds(seconds);

            blockerImage.raycastTarget = false;

            // ブロック処理終了
            blocking = null;
        }

        /// <summary>
        /// 指定したフレーム数をブロックするコルーチン
        /// </summary>
        /// <param name="frames"></param>
        IEnumerator CreateBlockingFrames(int frames)
        {
            blockerImage.raycastTarget = true;

            // Waits for one end of frame per count, so frames 3 keeps the block for three frame
            // ends, and frames 0 turns it off before StartCoroutine returns.
            for (int i = 0; i < frames; i++)
            {
                yield return new WaitForEndOfFrame();
            }

            blockerImage.raycastTarget = false;

            // ブロック処理終了
            blocking = null;
        }
    }
}
