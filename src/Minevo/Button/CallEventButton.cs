/*
 * Generic button set up in the inspector: a click plays the chosen sound effect, if any, and then
 * raises targetEvent through EventDispatcher. A scene can wire a button to any EventList entry
 * this way without a new class.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using Common.Button;

namespace Minevo.Button
{
    public class CallEventButton : Button_BaseRx
    {
        public enum Sound
        {
            None,
            Enter,
            Back
        }

        public EventList targetEvent;
        public Sound sound; 

        private void Awake()
        {
            pointerClick = true;
            ConstructPointerEvents();
        }

        protected override void OnPointerClick(PointerEventData pointerData)
        {
            Action();
        }

        private void Action()
        {
            // SE
            switch(sound)
            {
                // None plays no sound, but the event below is still raised.
                case Sound.None:
                break;
                case Sound.Enter:
                    SingletonMonoBehaviour<SEManager>.Instance.Play(SE.Button_Enter);
                break;
                case Sound.Back:
                    SingletonMonoBehaviour<SEManager>.Instance.Play(SE.Button_Back);
                break;
            }

            EventDispatcher.Instance.CallEvent(targetEvent);
        }
    }
}
