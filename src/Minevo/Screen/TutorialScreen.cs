/*
 * Full-screen tutorial image that closes on a tap. It tints from black to full colour, and once
 * that fade ends it accepts a single pointer-down. It then fades to transparent, raises
 * CloseTutorial, calls ShowTitle on the TapjoyManager singleton, and destroys itself.
 */
using Common.Button;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Minevo.Screen
{
    public class TutorialScreen : Button_BaseRx
    {

        private Image image;

        private bool canInput;




        public TutorialScreen()
        {
            
        }


        private void Awake()
        {
            // Set before ConstructPointerEvents runs on the next line, so the flag is already in
            // place when the pointer events are built.
            pointerDown = true;

            ConstructPointerEvents();
        }
        private void Start()
        {
            image = GetComponent<Image>();

            image.color = Color.black;

            PlayFadeIn();
        }


        private void PlayFadeIn()
        {
            image.DOColor(Color.white, StaticSetting.commonFadeDuration)
                .OnComplete(() => {

                    // Taps made while the fade-in is running are ignored.
                    canInput = true;
                })
                .Play();
        }
        private void PlayFadeOut()
        {
            image
                .DOFade(0f, StaticSetting.commonFadeDuration)
                .OnComplete(() => {

                    SingletonMonoBehaviour<EventDispatcher>.Instance.CallEvent(EventList.CloseTutorial);

                    SingletonMonoBehaviour<TapjoyManager>.Instance.ShowTitle();

                    Destroy(gameObject);
                })
                .Play();
        }



        protected override void OnPointerDown(PointerEventData pointerData)
        {
            if (canInput)
            {
                SingletonMonoBehaviour<SEManager>.Instance.Play(SE.Button_Enter);

                PlayFadeOut();

                // Cleared at once, so taps during the fade-out cannot start a second fade or raise
                // CloseTutorial twice.
                canInput = false;
            }
        }
    }
}
