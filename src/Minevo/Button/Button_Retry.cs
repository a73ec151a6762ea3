/*
 * Retry button: a click plays the enter sound effect and raises the Reset event, which BGMManager
 * and TapjoyManager handle to restart music and possibly show placement content.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using Common.Button;

namespace Minevo.Button
{
    public class Button_Retry : Button_BaseRx
    {
        private void Awake()
        {
            pointerClick = true;
            ConstructPointerEvents();
        }

        protected override void OnPointerClick(PointerEventData data)
		{
            SingletonMonoBehaviour<SEManager>.Instance.Play(SE.Button_Enter);

            EventDispatcher.Instance.CallEvent(EventList.Reset);
		}
    }
}
