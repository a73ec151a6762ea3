/*
 * Hands any FallingObjectTable that enters this 2D trigger to TableManager, which stacks it behind
 * the last table; colliders without that component are ignored.
 */
using UnityEngine;

namespace Minevo.Level
{
    public class TableReturnTrigger : MonoBehaviour
    {
        // テーブル状態管理
        TableManager tableManager;

        private void Start()
        {
            tableManager = SingletonMonoBehaviour<TableManager>.Instance;
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            FallingObjectTable table = other.GetComponent<FallingObjectTable>();

            if (table == null) return;

            tableManager.SortingToBack(table);
        }
    }
}
