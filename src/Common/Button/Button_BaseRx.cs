/*
 * Base for UI buttons that receive pointer events as UniRx streams from an ObservableEventTrigger.
 * A subclass sets the pointer flags it wants, then calls ConstructPointerEvents, which subscribes
 * only the flagged events to the matching virtual handlers for the subclass to override. The
 * subscriptions are tied to the GameObject, so they end when it is destroyed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using UniRx;
using UniRx.Triggers;

namespace Common.Button
{
    public abstract class Button_BaseRx : MonoBehaviour
    {
        // Pointer系
        protected bool pointerEnter = false;
        protected bool pointerExit = false;
        protected bool pointerClick = false;
        protected bool pointerDown = false;
        protected bool pointerUp = false;

        // Constructしたか
        private bool isConstructed = false;

        // イベントトリガー
        protected ObservableEventTrigger eventTrigger;

        // 色々セット
		protected void ConstructPointerEvents()
		{
            // The guard makes repeat calls do nothing, so no handler is subscribed twice. It also
            // means the pointer flags are read only on the first call, so they must be set before
            // it.
            if(!isConstructed)
            {
                // 好きな部分で使用できるようにrx
                eventTrigger = gameObject.GetComponent<ObservableEventTrigger>();

                // An existing trigger is reused, so a second trigger component is never added to
                // the same object.
                if(eventTrigger == null)
                {
                    eventTrigger = gameObject.AddComponent<ObservableEventTrigger>();
                }

                // Only flagged events are subscribed, so an overridden handler whose flag is false
                // is never called.
                if(pointerEnter)
                {
                    eventTrigger.OnPointerEnterAsObservable()
                        .Subscribe(OnPointerEnter)
                        .AddTo(gameObject);
                }

                if(pointerExit)
                {
                    eventTrigger.OnPointerExitAsObservable()
                        .Subscribe(OnPointerExit)
                        .AddTo(gameObject);
                }

                if(pointerClick)
                {
                    eventTrigger.OnPointerClickAsObservable()
                        .Subscribe(OnPointerClick)
                        .AddTo(gameObject);
                }

                if(pointerDown)
                {
                    eventTrigger.OnPointerDownAsObservable()
                        .Subscribe(OnPointerDown)
                        .AddTo(gameObject);
                }

                if(pointerUp)
                {
                    eventTrigger.OnPointerUpAsObservable()
                        .Subscribe(OnPointerUp)
                        .AddTo(gameObject);
                }

                // 構成終わったよ
                isConstructed = true;
            }
		}

        // 以下のイベントは中身あけといて使わないなら空にして
        // 別クラスで改めて書けばおｋ

        // ポインターが上に来た時の処理
        protected virtual void OnPointerEnter(PointerEventData data)
		{
		}

        // ポインターが出た時の処理
        protected virtual void OnPointerExit(PointerEventData data)
        {
        }

        // クリックした時の処理
        protected virtual void OnPointerClick(PointerEventData data)
        {
        }

        // 押した時の処理
        protected virtual void OnPointerDown(PointerEventData data)
        {
        }

        // 離した時の処理
        protected virtual void OnPointerUp(PointerEventData data)
		{
		}
    }
}
