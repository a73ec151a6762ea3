/*
 * Recycles a chain of falling-object tables so they repeat end to end. When a table reaches the
 * return trigger, SortingToBack moves it one fixed spacing above the table that was moved last and
 * raises that table's position-reset subject. lastTable tracks the most recently moved table, and
 * the Reset event restores every table to its starting stack. The class also hands out the
 * raindrop and rainbow ring prefabs by SocketObjectIndex.
 */
using UnityEngine;
using UniRx;

namespace Minevo.Level
{
    /// <summary>
    /// 落下物テーブルの中継地点でテーブルを背後にソートする。
    /// また、ソケットオブジェクト（レインドロップ、虹の輪）生成プレハブを保持し、
    /// 外部からのリクエストに応じて返す。
    /// </summary>
    public class TableManager : SingletonMonoBehaviour<TableManager>
    {
        // 最近通過したオブジェクトテーブル
        FallingObjectTable lastTable;

        // 落下物のプレハブ
        [Header("落下物のプレハブ")] [SerializeField] GameObject rainDrop;
        [SerializeField] GameObject rainbowRing;

        /// <summary>
        /// Vertical gap between consecutive tables in local units, used both for the reset layout
        /// and for placing a recycled table.
        /// </summary>
        float betweenDistance = 18f;

        [SerializeField] FallingObjectTable[] tableList = new FallingObjectTable[2];

        /// <summary>
        /// Starts with index 1 as the last table, which matches the reset layout where index 1 sits
        /// highest.
        /// </summary>
        private void Start()
        {
            // 最後に通過した物として仮置き
            lastTable = tableList[1];

            SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.Reset, OnEventReset, gameObject);
        }

        private void OnEventReset()
        {
            // With a spacing of 18, table 0 goes to y 0 and table 1 to y 18, and each table is
            // told its position was reset.
            for (int i = 0; i < tableList.Length; i++)
            {
                // 初期化
                tableList[i].transform.localPosition = new Vector3(0f, betweenDistance * i, 0f);
                tableList[i].tablePositionReset.OnNext(Unit.Default);
            }

            // 最後に通過したのは末尾のテーブル
            lastTable = tableList[tableList.Length - 1];
        }

        // プレハブを返す
        public GameObject GetSocketObjectPrefab(SocketObjectIndex index)
        {
            switch (index)
            {
                case SocketObjectIndex.RainDrop:
                    return rainDrop;
                case SocketObjectIndex.RainbowRing:
                    return rainbowRing;
                default:
                    // Any other index yields null, so callers must check the result.
                    return null;
            }
        }

        // テーブルを背後へソート
        public void SortingToBack(FallingObjectTable table)
        {
            // Example: if the last table sits at y 18, the incoming table goes to y 36 and then
            // becomes the new last table.
            Vector3 lastPosition = lastTable.transform.localPosition;

            // 位置をリセット
            table.transform.localPosition = new Vector3(lastPosition.x, lastPosition.y + betweenDistance, lastPosition.z);

            // ポジションリセットイベント発行
            table.tablePositionReset.OnNext(Unit.Default);

            // 最後の状態を更新
            lastTable = table;
        }
    }
}
