// Stand-in for UniRx.Triggers: components that turn engine messages into streams.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UniRx.Triggers
{
    // Streams of a trigger complete when its GameObject is destroyed.
    public abstract class ObservableTriggerBase : MonoBehaviour
    {
        protected void OnDestroy() { RaiseOnCompletedOnDestroy(); }

        protected abstract void RaiseOnCompletedOnDestroy();
    }

    public class ObservableDestroyTrigger : ObservableTriggerBase
    {
        internal readonly List<IDisposable> disposables = new List<IDisposable>();

        protected override void RaiseOnCompletedOnDestroy()
        {
            foreach (var d in disposables.ToArray()) d.Dispose();
            disposables.Clear();
        }
    }

    public class ObservableUpdateTrigger : ObservableTriggerBase
    {
        internal readonly Subject<Unit> update = new Subject<Unit>();

        void Update() { update.OnNext(Unit.Default); }

        protected override void RaiseOnCompletedOnDestroy() { update.OnCompleted(); }
    }

    public class ObservableEnableTrigger : ObservableTriggerBase
    {
        internal readonly Subject<Unit> enable = new Subject<Unit>(), disable = new Subject<Unit>();

        void OnEnable() { enable.OnNext(Unit.Default); }
        void OnDisable() { disable.OnNext(Unit.Default); }

        protected override void RaiseOnCompletedOnDestroy()
        {
            enable.OnCompleted();
            disable.OnCompleted();
        }
    }

    public class ObservableTrigger2DTrigger : ObservableTriggerBase
    {
        internal readonly Subject<Collider2D> enter = new Subject<Collider2D>(), stay = new Subject<Collider2D>(), exit = new Subject<Collider2D>();

        void OnTriggerEnter2D(Collider2D other) { enter.OnNext(other); }
        void OnTriggerStay2D(Collider2D other) { stay.OnNext(other); }
        void OnTriggerExit2D(Collider2D other) { exit.OnNext(other); }

        protected override void RaiseOnCompletedOnDestroy()
        {
            enter.OnCompleted();
            stay.OnCompleted();
            exit.OnCompleted();
        }
    }

    public class ObservableCollision2DTrigger : ObservableTriggerBase
    {
        internal readonly Subject<Collision2D> enter = new Subject<Collision2D>(), stay = new Subject<Collision2D>(), exit = new Subject<Collision2D>();

        void OnCollisionEnter2D(Collision2D other) { enter.OnNext(other); }
        void OnCollisionStay2D(Collision2D other) { stay.OnNext(other); }
        void OnCollisionExit2D(Collision2D other) { exit.OnNext(other); }

        protected override void RaiseOnCompletedOnDestroy()
        {
            enter.OnCompleted();
            stay.OnCompleted();
            exit.OnCompleted();
        }
    }

    public class ObservableEventTrigger : ObservableTriggerBase, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
    {
        readonly Subject<PointerEventData> enter = new Subject<PointerEventData>(), exit = new Subject<PointerEventData>(),
            click = new Subject<PointerEventData>(), down = new Subject<PointerEventData>(), up = new Subject<PointerEventData>();

        void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData) { enter.OnNext(eventData); }
        void IPointerExitHandler.OnPointerExit(PointerEventData eventData) { exit.OnNext(eventData); }
        void IPointerClickHandler.OnPointerClick(PointerEventData eventData) { click.OnNext(eventData); }
        void IPointerDownHandler.OnPointerDown(PointerEventData eventData) { down.OnNext(eventData); }
        void IPointerUpHandler.OnPointerUp(PointerEventData eventData) { up.OnNext(eventData); }

        public IObservable<PointerEventData> OnPointerEnterAsObservable() { return enter; }
        public IObservable<PointerEventData> OnPointerExitAsObservable() { return exit; }
        public IObservable<PointerEventData> OnPointerClickAsObservable() { return click; }
        public IObservable<PointerEventData> OnPointerDownAsObservable() { return down; }
        public IObservable<PointerEventData> OnPointerUpAsObservable() { return up; }

        protected override void RaiseOnCompletedOnDestroy()
        {
            enter.OnCompleted();
            exit.OnCompleted();
            click.OnCompleted();
            down.OnCompleted();
            up.OnCompleted();
        }
    }

    // Each adds its trigger to the component's GameObject once and returns that trigger's stream.
    public static class ObservableTriggerExtensions
    {
        /// <summary>
        /// A null or destroyed component throws here, where UniRx returns an empty stream instead.
        /// </summary>
        static T Get<T>(Component component) where T : ObservableTriggerBase
        {
            var trigger = component.gameObject.GetComponent<T>();
            if (trigger == null) trigger = component.gameObject.AddComponent<T>();
            return trigger;
        }

        public static IObservable<Unit> UpdateAsObservable(this Component component) { return Get<ObservableUpdateTrigger>(component).update; }
        public static IObservable<Unit> OnEnableAsObservable(this Component component) { return Get<ObservableEnableTrigger>(component).enable; }
        public static IObservable<Unit> OnDisableAsObservable(this Component component) { return Get<ObservableEnableTrigger>(component).disable; }
        public static IObservable<Collider2D> OnTriggerEnter2DAsObservable(this Component component) { return Get<ObservableTrigger2DTrigger>(component).enter; }
        public static IObservable<Collider2D> OnTriggerStay2DAsObservable(this Component component) { return Get<ObservableTrigger2DTrigger>(component).stay; }
        public static IObservable<Collider2D> OnTriggerExit2DAsObservable(this Component component) { return Get<ObservableTrigger2DTrigger>(component).exit; }
        public static IObservable<Collision2D> OnCollisionEnter2DAsObservable(this Component component) { return Get<ObservableCollision2DTrigger>(component).enter; }
        public static IObservable<Collision2D> OnCollisionStay2DAsObservable(this Component component) { return Get<ObservableCollision2DTrigger>(component).stay; }
        public static IObservable<Collision2D> OnCollisionExit2DAsObservable(this Component component) { return Get<ObservableCollision2DTrigger>(component).exit; }
    }
}
