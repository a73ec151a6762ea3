/*
 * Holds the rainbow ring flags that other code reads. isExist is set while a ring is out, and
 * isReady is set once the score reaches a nonzero multiple of spawnMultiple while no ring is out.
 * A spawn sets isExist, and extinction or loss clears it. A pickup puts a new barrier on both
 * players. Reset clears both flags, and within this class only Reset clears isReady.
 */
using UnityEngine;
using UniRx;

namespace Minevo
{
    /// <summary>
    /// 虹の輪のイベント管理とか、その中ででてくる便利属性を詰め込む
    /// プレイヤースコアを参照して、虹の輪イベントを発生させる
    /// </summary>
    public class RainbowRingEvent : SingletonMonoBehaviour<RainbowRingEvent>
    {
        #region プライベート変数

        /// <summary>
        /// Resources path of the barrier prefab, loaded once for each player on every pickup.
        /// </summary>
        string barrierPrefabPath = "Prefab/World/Player/Barrier";

        #endregion

        #region パブリック変数

        public bool isExist = false;
        public bool isReady = false;

        // スコア何の倍数で生成するか
        public int spawnMultiple = 10;

        #endregion


        #region イベント

        private void Start()
        {
            // イベントの購読
            SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.SpawnRainbowRing, OnEventSpawn, gameObject);
            SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.ExtinctRainbowRing, OnEventExtinct, gameObject);
            SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.GetRainbowRing, OnEventGet, gameObject);
            SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.LostRainbowRing, OnEventLost, gameObject);
            SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.AddScore, OnEventAddScore, gameObject);
            SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.Reset, OnEventReset, gameObject);
        }

        void OnEventSpawn()
        {
            // 出現状態に変更
            isExist = true;
        }

        void OnEventExtinct()
        {
            // 出現していない状態に変更
            isExist = false;
        }

        void OnEventGet()
        {
            // Only the barriers are added here; isExist is left as it is.
            AttachBarrierToPlayers();
        }

        void OnEventLost()
        {
            // 出現していない状態に変更
            isExist = false;
        }

        /// <summary>
        /// スコアが変更された
        /// </summary>
        void OnEventAddScore()
        {
            // すでに出現している場合は何れもスルー
            if (isExist) return;

            // Example with spawnMultiple 10: scores 10 and 20 set isReady, 15 does not, and 0 is
            // skipped by the check below.
            int nowScore = PlayerData.GetValue(PlayerDataType.Score);

            // spawnMultipleで割った余りが0でなければ処理しない
            if (nowScore % spawnMultiple != 0) return;

            // 0は処理しない
            if (nowScore == 0) return;

            // trueの場合は、スポーンの準備ができている
            isReady = true;
        }

        void OnEventReset()
        {
            isExist = false;
            isReady = false;
        }

        /// <summary>
        /// Each side gets its own instance, loaded and cloned separately before it is passed to
        /// that player's Attachment.
        /// </summary>
        void AttachBarrierToPlayers()
        {
            // バリア生成
            GameObject barrierR = Instantiate(Resources.Load(barrierPrefabPath) as GameObject);
            // プレイヤーに取り付ける
            SingletonMonoBehaviour<WorldData>.Instance.GetPlayer(Horizontal.Right).Attachment(barrierR);

            // バリア生成
            GameObject barrierL = Instantiate(Resources.Load(barrierPrefabPath) as GameObject);
            // プレイヤーに取り付ける
            SingletonMonoBehaviour<WorldData>.Instance.GetPlayer(Horizontal.Left).Attachment(barrierL);
        }
        #endregion
    }
}
