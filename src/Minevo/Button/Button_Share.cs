/*
 * Share button that works on Android and iPhone only. It plays a sound, blocks raycasts briefly,
 * waits 0.2 seconds, then opens the native share sheet with a text that includes the current
 * score.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using SocialConnector;
using DG.Tweening;
using Common.Button;

namespace Minevo.Button
{
    public class Button_Share : Button_BaseRx
    {
        private bool isOn = false;

        private void Awake()
        {
            pointerClick = true;
            ConstructPointerEvents();
        }

        protected override void OnPointerClick(PointerEventData data)
		{
            // エディタでは動かさない
            if(Application.platform == RuntimePlatform.Android
            || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // isOn stays true while the coroutine runs, so taps during the 0.2 second wait
                // don't start a second share.
                if(!isOn)
                {
                    StartCoroutine(ShareCoroutine());
                }
            }
		}

        private IEnumerator ShareCoroutine()
        {
            isOn = true;
            SingletonMonoBehaviour<SEManager>.Instance.Play(SE.Button_Enter);

            // The 0.25 second block outlasts the 0.2 second wait that follows.
            SingletonMonoBehaviour<RaycastBlocker>.Instance.BlockSeconds(0.25f, true);
            yield return new WaitForSeconds(0.2f);

            string shareText = "鬼火ちゃん〜ふたり〜で" + PlayerData.GetValue(PlayerDataType.Score).ToString() + " スコアを獲得！";
            SocialConnector.SocialConnector.Share(shareText);

            isOn = false;
        }
    }
}
