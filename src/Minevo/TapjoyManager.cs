/*
 * Connects to Tapjoy on Android or iPhone and shows placement content. The Title placement is
 * requested once connected and shown by ShowTitle, while the Game_Over placement is requested and
 * shown on a cycle of game overs counted through the GameOver and Reset events. Start checks the
 * platform and picks its key, destroying the object on any other platform, then registers the SDK
 * callbacks, connects, and subscribes to the game events. Video callbacks block raycasts while
 * content plays, lift the block on error, and raise StartRewardStaging after completion.
 */
using UnityEngine;
using TapjoyUnity;
using DG.Tweening;

namespace Minevo
{
    public class TapjoyManager : SingletonMonoBehaviour<TapjoyManager>
    {
        private bool isAddedDelegate = false;

        private readonly string androidSDKkey = "YOUR_TAPJOY_ANDROID_SDK_KEY";

        private readonly string iosSDKkey = "YOUR_TAPJOY_IOS_SDK_KEY";

        /// <summary>
        /// IsValidPlatform sets this, and it must run before TryConnect uses the key.
        /// </summary>
        private string key = string.Empty;

        // trigger
        private int triggerCount;

        // current
        private int currentCount;

        // placement
        private TJPlacement Title;
        private TJPlacement Game_Over;

        void Start()
        {
            // Androidでもiosでもない情報で起動された場合は
            // 速攻死んでください
            if(!IsValidPlatform())
            {
                Destroy(this.gameObject);
                return;
            }

            // 何回に一回表示にするか
            triggerCount = StaticSetting.tapjoyTiming;

            AddDelegates();

            TryConnect();

            // デリゲートの登録
            EventDispatcher.Instance.AddActionOnEvent(EventList.GameOver, OnGameOver, this.gameObject);
            // フェード開始した＝リセットされたのでReset周りで処理
            EventDispatcher.Instance.AddActionOnEvent(EventList.Reset, OnReset, this.gameObject);
        }

        /// <summary>
        /// プラットフォーム確認
        /// あんどろid , iphone 以外は接続しない
        /// それ以外からアクセスするとオブジェクトごと削除する
        /// </summary>
        private bool IsValidPlatform()
        {
            if(Application.platform == RuntimePlatform.Android)
            {
                key = androidSDKkey;
                return true;
            }
            else if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
                key = iosSDKkey;
                return true;
            }
            else
            {
                return false;
            }
        }

        private void AddDelegates()
        {
            // The flag stops the static Tapjoy events from receiving these handlers twice, and it
            // tells OnDestroy whether there is anything to remove.
            if(!isAddedDelegate)
            {
                // 呼び出したいメソッドを登録する
                Tapjoy.OnConnectSuccess  += OnConnectSuccess;
                Tapjoy.OnVideoStart  	 += OnVideoStart;
                Tapjoy.OnVideoComplete 	 += OnVideoComplete;
				Tapjoy.OnVideoError      += OnVideoError;
				isAddedDelegate = true;
            }
        }

        private void OnConnectSuccess()
        {
            // Deliverlayで使われる名前
            if(Title == null)
            {
                // The null checks stop a repeat connect success from replacing placements that
                // already exist.
                Title = TJPlacement.CreatePlacement("Title");
				Title.RequestContent();
            }

			if(Game_Over == null)
			{
                // リクエストはゲームオーバー時に行う
				Game_Over = TJPlacement.CreatePlacement("Game_Over");
			}
        }

        private void OnVideoStart()
        {
            SingletonMonoBehaviour<RaycastBlocker>.Instance.SetBlock(true, true);
        }

        private void OnVideoComplete()
		{
            // The 0.5 second delay comes before StartRewardStaging is raised through
            // EventDispatcher.
            DOVirtual.DelayedCall(0.5f, () => {
                EventDispatcher.Instance.CallEvent(EventList.StartRewardStaging);
            }).Play();
		}

        private void OnVideoError(string errorString)
        {
            SingletonMonoBehaviour<RaycastBlocker>.Instance.SetBlock(false, true);
        }

        private void TryConnect()
        {
            // キーが合ってればsuccessが呼ばれる
            Tapjoy.Connect(key);
        }

        private void TryShowContent()
        {
            if(Game_Over.IsContentReady())
            {
                Game_Over.ShowContent();
            }
        }

        // ゲームオーバー
        private void OnGameOver()
        {
            // Example with tapjoyTiming 3: content is requested on the 2nd game over, so it can
            // load before the reset after the 3rd game over shows it. With 1 it is requested on
            // the game over itself.
            currentCount++;
            // Game_Over is null until the connection succeeds, so game overs before that are
            // counted but make no request.
            if(currentCount == Mathf.Max(triggerCount -1, 1) && Game_Over != null)
            {
                Game_Over.RequestContent();
            }
        }

        // リセット（ゲーム開始）
        private void OnReset()
        {
            // The counter returns to 0 at the trigger count even when not connected, so a cycle
            // without a connection simply shows nothing.
            if(currentCount == triggerCount)
            {
                if(Tapjoy.IsConnected)
                {
                    TryShowContent();
                }

                currentCount = 0;
            }
        }

        private void OnDestroy()
        {
            // Tapjoy's events are static, so handlers left registered would keep pointing at this
            // destroyed component.
            if(isAddedDelegate)
            {
                Tapjoy.OnConnectSuccess  -= OnConnectSuccess;
                Tapjoy.OnVideoStart  	 -= OnVideoStart;
                Tapjoy.OnVideoComplete   -= OnVideoComplete;
				Tapjoy.OnVideoError 	 -= OnVideoError;
            }
        }

        public void ShowTitle()
        {
            if(Tapjoy.IsConnected)
            {
                // Content shows only when connected and loaded; otherwise the call does nothing.
                if(Title.IsContentReady())
                {
                    Title.ShowContent();
                }
            }
        }
    }
}
