/*
 * Holds scene references that other scripts look up through the singleton: the two players, the
 * two fire launchers and the background. It also holds fixed coordinates for the title, play and
 * result layouts. The four play lanes share the x values -2.82, -0.93, 0.93 and 2.82 across the
 * player, runway, fire and obstacle positions, and the fences sit at -2, 0 and 2 between them.
 * GetPlayer maps a Horizontal side to its player.
 */
using UnityEngine;

namespace Minevo
{
    /// <summary>
    /// ゲームの状態の管理、表示に関わる処理を統括している
    /// 大雑把なところから細かい処理を渡す様に
    /// </summary>
    public class WorldData : SingletonMonoBehaviour<WorldData>
    {
        #region 変数
        #region キャラクター

        // 左右のキャラクター
        [SerializeField]
        Character.Player player_R;
        /// <summary>
        /// Both players are set in the Inspector and are reached from outside only through
        /// GetPlayer.
        /// </summary>
        [SerializeField]
        Character.Player player_L;

        #endregion

        #region 火の発射口

        // 火の発射口
        public Level.FireLauncher fireLauncher_R;
        /// <summary>
        /// Public, unlike the players, so other scripts read the launchers directly.
        /// </summary>
        public Level.FireLauncher fireLauncher_L;

        #endregion

        #region 背景

        // 背景
        public Level.BackGround backGround;

        #endregion

        #endregion

        // 左右を指定してキャラクターを参照するメソッド
        public Character.Player GetPlayer(Horizontal side)
        {
            // Only Right and Left are matched; any other value returns null, so a caller that
            // chains a call on the result must pass a real side.
            if (side == Horizontal.Right)
            {
                return player_R;
            }
            else if (side == Horizontal.Left)
            {
                return player_L;
            }
            else
            {
                return null;
            }
        }


        // 右プレイヤーの位置 タイトル
        public static readonly Vector3 playerTitlePosition_R = new Vector3(1.58f, 0.44f, 0f);
        // 左プレイヤーの位置 タイトル
        public static readonly Vector3 playerTitlePosition_L = new Vector3(-1.32f, 0f, 0f);
        // プレイヤー 通常の配置座標
        public static readonly Vector3[] playerConstPositions = {
        new Vector3(-2.82f, -3.5f),
        new Vector3(-0.93f, -3.5f),
        new Vector3(0.93f, -3.5f),
        new Vector3(2.82f, -3.5f)
    };
        // 右プレイヤーの位置 リザルト
        public static readonly Vector3 playerResultPosition_R = new Vector3(1.79f, -3.89f, 0f);

        // 左プレイヤーの位置 リザルト
        public static readonly Vector3 playerResultPosition_L = new Vector3(-1.8f, -4.02f, 0f);
        // 滑走路の位置
        public static readonly float[] runwayPositionXArray = {-2.82f,
                                                          -0.93f,
                                                          0.93f,
                                                          2.82f};

        // 左レーン柵の位置
        public static readonly float leftFencePositionX = -2f;

        // 中央柵の位置
        public static readonly float centerFencePositionX = 0f;

        // 右レーン柵の位置
        public static readonly float rightFencePositionX = 2f;

        // 火の発射口の位置
        public static readonly Vector3[] fireStartPositions =
        {
        new Vector3(-2.82f, 5f),
        new Vector3(-0.93f, 5f),
        new Vector3(0.93f,  5f),
        new Vector3(2.82f,  5f)
    };

        // 障害物を降らせる位置
        public static readonly Vector3[] obstacleStartPositions =
{
        new Vector3(-2.82f, 5f),
        new Vector3(-0.93f, 5f),
        new Vector3(0.93f,  5f),
        new Vector3(2.82f,  5f)
    };
    }
}
