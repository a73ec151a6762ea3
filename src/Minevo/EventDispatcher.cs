/*
 * Keeps one UniRx Subject per EventList value, so any component can subscribe a callback to an
 * event and any other component can fire that event by its enum value. The subjects are created
 * once in Initialize. Each subscription is tied to a GameObject through AddTo, so it ends when
 * that object is destroyed. CallEvent runs every live subscriber of the event.
 */
using System.Collections.Generic;
using UnityEngine;
using UniRx;

namespace Minevo
{
    // ゲーム内のイベント処理を管理するクラスです
    public class EventDispatcher : SingletonMonoBehaviour<EventDispatcher>
    {
        // 登録されているイベントのリスト
        List<Subject<Unit>> eventList;

        /// <summary>
        /// Runs from the base Awake, so the subjects exist before any Start method subscribes; list
        /// positions 0 to MaxCount-1 line up with the EventList values cast to int.
        /// </summary>
        protected override void Initialize()
        {
            // 使用するイベント分のリストを用意
            eventList = new List<Subject<Unit>>();

            // 使用するイベントの数だけイベント配列を用意
            for (int i = 0; i < (int)EventList.MaxCount; i++)
            {
                eventList.Add(new Subject<Unit>());
            }
        }

        // イベントをセットする処理
        public void AddActionOnEvent(EventList targetEvent, System.Action action, GameObject targetGameObject)
        {
            // The enum value picks the subject by list position, so a value at or past MaxCount
            // throws here.
            eventList[(int)targetEvent].
                Subscribe(
                _ =>
                {
                    // 渡されたAction（ここでは何かしらの処理） を実行
                    action();
                })
                .AddTo(targetGameObject);
        }

        //// ゲームオブジェクトが破壊させるイベント
        public void AddDestroyOnEvent(EventList targetEvent, GameObject targetGameObject)
        {
            // Destroy takes effect at the end of the frame, after which the AddTo link drops this
            // subscription as well.
            eventList[(int)targetEvent].
                Subscribe(
                _ =>
                {
                    // ゲームオブジェクトを破壊
                    Object.Destroy(targetGameObject);
                })
                .AddTo(targetGameObject);
        }


        //// 指定したイベントを呼び出す
        public void CallEvent(EventList targetEvent)
        {
            // イベントのOnNextを呼び出す
            eventList[(int)targetEvent].OnNext(Unit.Default);
        }
    }
}
