/*
 * Tracks the game's current state and changes it in response to dispatcher events. Start and
 * resume set Play, pause sets Pause, and a miss sets Miss. Game over records score data and counts
 * the game over, the result screen saves data, and reset returns to Title. The class also checks
 * the Escape key each frame, pausing a running game and asking through a dialog whether to quit.
 * It also pauses play when the application is sent to the background.
 */
using UnityEngine; 
using UniRx; 
using UniRx.Triggers; 
using System;
using Minevo.World;

namespace Minevo
{
    /// <summary>
    /// ゲーム性に関わるデータを管理するクラスです
    /// </summary>
    public class MainPlay : SingletonMonoBehaviour<MainPlay>
    {
        #region  GameOverDataの列挙型

        // ゲームオーバーの種類
        public enum GameOverType
        {
            None, // なし
            Player, // プレイヤー
            Fire, // 火
        }
        #endregion

        #region MainPlayの列挙型

        // ゲームの状態
        public enum State
        {
            Title, // タイトルなど
            Play, // 通常のプレイ中
            Pause, // ポーズ中
            Miss, // ミスが発生した
            GameOver, // ゲームオーバー
            Result, // ゲーム終了扱い
        }
        #endregion

        #region publicで宣言されていた変数

        /// <summary>
        /// Other code reads this to tell whether play is running; within this class only the event
        /// handlers change it.
        /// </summary>
        public State currentState; // 現在の状態
        public GameOverType gameOverType; // ゲームオーバーの状態？
        public Horizontal gameOverSide; // プレイヤーかファイア 横 ゲームオーバーは火とプレイヤーだけ

        #endregion

        /// <summary>
        /// ゲームオーバー回数
        /// </summary>
        public int currentGameOverCount;

        /// <summary>
        /// 開始時の処理
        /// </summary>
        void Start()
        {
            // Every handler is tied to this GameObject, so all of them stop when it is destroyed.
            SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.CloseCharacterSelect, OnCloseCharacterSelect, gameObject);
            SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.StartPlay, OnStartPlay, gameObject);
            SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.Pause, OnPause, gameObject);
            SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.Resume, OnResume, gameObject);
            SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.Miss, OnMiss, gameObject);
            SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.GameOver, OnGameOver, gameObject);
            SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.DisplayResult, OnResult, gameObject);
            SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.Reset, OnReset, gameObject);
            SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.EndRewardStaging, OnEndRewardStaging, gameObject);


            // OnUpdate runs once per frame through UniRx instead of through an Update method.
            this.UpdateAsObservable().Subscribe(_ => { OnUpdate(); });
        }

        /// <summary>
        /// 更新された時の処理
        /// </summary>
        void OnUpdate()
        {

            // ゲームの終了用（元エスケープキー用）
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Only a running game is paused; the quit dialog opens in every state.
                if (currentState == State.Play)
                {
                    SingletonMonoBehaviour<EventDispatcher>.Instance.CallEvent(EventList.Pause);
                }

                ShowDialog();
            }
        }


        // キャラクター選択時の処理
        void OnCloseCharacterSelect()
        {
            // データを保存する
            PlayerData.SaveData();
        }

        // スタートボタンが押された時
        void OnStartPlay()
        {
            // プレイ中に変更
            currentState = State.Play;
        }

        void OnPause()
        {
            // ポーズに変更
            currentState = State.Pause;
        }

        void OnResume()
        {
            // プレイ中に変更
            currentState = State.Play;
        }

        // ミス発生時
        void OnMiss()
        {
            currentState = State.Miss;
        }

        void OnGameOver()
        {
            // ハイスコアとして記録
            PlayerData.ApplyBestScore();

            // Called here without an argument, while the reward handler passes an amount.
            PlayerData.AddItemCount();

            PlayerData.AddPlayedTimes();

            currentState = State.GameOver;

            // Counts game overs across rounds, because OnReset does not clear it.
            currentGameOverCount++;
        }

        // 結果表示
        void OnResult()
        {
            // データを保存する
            PlayerData.SaveData();
            // 状態を結果表示に変更
            currentState = State.Result;
        }

        // 初期化
        void OnReset()
        {
            // データを保存せず初期化
            PlayerData.Reset(false);
            // ゲームオーバー状態を初期化
            gameOverType = GameOverType.None;
            // Clears the side of the last game over so the next round starts without one.
            gameOverSide = Horizontal.None;
            // 状態を　タイトルに変更
            currentState = State.Title;
        }

        // リワード終了時
        void OnEndRewardStaging()
        {
            //コインの増加処理
            PlayerData.AddItemCount(StaticSetting.tapjoyReward);
        }

        //終了の確認
        void ShowDialog()
        {
            DialogManager.Instance.SetLabel("Yes", "No", "Close");
            // The game quits only when the dialog reports true; a false answer leaves it running
            // as it was.
            DialogManager.Instance.ShowSelectDialog("アプリケーションを終了しますか？", (bool result) =>
            {
                if (result)
                {
                    Application.Quit();
                }
            });
        }
        void OnApplicationPause(bool isPause)
        {
            // Raises the same Pause event as the Escape key, so a game sent to the background
            // comes back paused; other states are left alone.
            if (isPause && currentState == State.Play)
            {
                SingletonMonoBehaviour<EventDispatcher>.Instance.CallEvent(EventList.Pause);
            }

        }
    }
}
