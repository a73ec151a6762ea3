// Stand-in for UniRx: Unit, Subject, ReactiveProperty and the operators the game calls.
using System;
using System.Collections.Generic;
using UnityEngine;
using UniRx.Triggers;

namespace UniRx
{
    public struct Unit
    {
        public static readonly Unit Default = new Unit();
    }

    public class Subject<T> : IObserver<T>, IObservable<T>
    {
        readonly List<IObserver<T>> observers = new List<IObserver<T>>();
        bool stopped;
        Exception error;

        // Calls the observers subscribed when it began, in subscription order.
        public void OnNext(T value)
        {
            if (stopped) return;
            foreach (var o in observers.ToArray()) o.OnNext(value);
        }

        public void OnCompleted() { Stop(null); }

        public void OnError(Exception e) { Stop(e); }

        void Stop(Exception e)
        {
            if (stopped) return;
            stopped = true;
            error = e;
            var all = observers.ToArray();
            observers.Clear();
            foreach (var o in all)
            {
                if (e == null) o.OnCompleted(); else o.OnError(e);
            }
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            if (stopped)
            {
                if (error == null) observer.OnCompleted(); else observer.OnError(error);
                return new ActionDisposable(null);
            }
            observers.Add(observer);
            return new ActionDisposable(() => observers.Remove(observer));
        }
    }

    public class ReactiveProperty<T> : IReactiveProperty<T>
    {
        T value;
        readonly Subject<T> changed = new Subject<T>();

        public ReactiveProperty(T initialValue) { value = initialValue; }

        // Setting an equal value notifies nobody.
        public T Value
        {
            get { return value; }
            set
            {
                if (EqualityComparer<T>.Default.Equals(this.value, value)) return;
                this.value = value;
                changed.OnNext(value);
            }
        }

        public bool HasValue { get { return true; } }

        // Pushes the current value at once, then every change.
        public IDisposable Subscribe(IObserver<T> observer)
        {
            observer.OnNext(value);
            return changed.Subscribe(observer);
        }
    }

    public class IntReactiveProperty : ReactiveProperty<int>
    {
        public IntReactiveProperty(int initialValue) : base(initialValue) { }
    }

    public static class ObservableExtensions
    {
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return source.Subscribe(new AnonymousObserver<T>(onNext, e => throw e, () => { }));
        }

        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
        {
            return new AnonymousObservable<T>(o => source.Subscribe(new AnonymousObserver<T>(
                x => { if (predicate(x)) o.OnNext(x); }, o.OnError, o.OnCompleted)));
        }

        // Disposes when the GameObject is destroyed; at once if it already is.
        public static T AddTo<T>(this T disposable, GameObject gameObject) where T : IDisposable
        {
            if (gameObject == null)
            {
                disposable.Dispose();
                return disposable;
            }
            var trigger = gameObject.GetComponent<ObservableDestroyTrigger>();
            if (trigger == null) trigger = gameObject.AddComponent<ObservableDestroyTrigger>();
            trigger.disposables.Add(disposable);
            return disposable;
        }

        // Pushes the current value at once, then on each frame where it changed; completes when
        // the source (a UnityEngine.Object) is destroyed.
        public static IObservable<TProperty> ObserveEveryValueChanged<TSource, TProperty>(this TSource source, Func<TSource, TProperty> propertySelector) where TSource : class
        {
            return new AnonymousObservable<TProperty>(observer =>
            {
                // Real UniRx gives an empty sequence for a null or already destroyed source, and
                // holds any other non-Unity source through a WeakReference, completing once it is
                // collected. Here the selector runs at once on whatever source is given, and a
                // plain object is polled until the subscription is disposed.
                var last = propertySelector(source);
                observer.OnNext(last);
                bool disposed = false;
                MainThreadDispatcher.Poll(() =>
                {
                    if (disposed) return false;
                    if (source is UnityEngine.Object u && u == null)
                    {
                        observer.OnCompleted();
                        return false;
                    }
                    var now = propertySelector(source);
                    if (!EqualityComparer<TProperty>.Default.Equals(now, last))
                    {
                        last = now;
                        observer.OnNext(now);
                    }
                    return true;
                });
                return new ActionDisposable(() => disposed = true);
            });
        }
    }

    // Runs the per-frame polls from a GameObject in the current scene, made on first use.
    internal class MainThreadDispatcher : MonoBehaviour
    {
        /// <summary>
        /// Unlike UniRx's dispatcher, which is kept across scene loads with DontDestroyOnLoad, this
        /// object is destroyed with the scene in EngineRunner.LoadScene, taking every queued poll
        /// with it; the next Poll then makes a new dispatcher.
        /// </summary>
        static MainThreadDispatcher instance;
        readonly List<Func<bool>> polls = new List<Func<bool>>();

        internal static void Poll(Func<bool> poll)
        {
            if (instance == null) instance = new GameObject("MainThreadDispatcher").AddComponent<MainThreadDispatcher>();
            instance.polls.Add(poll);
        }

        void Update()
        {
            foreach (var poll in polls.ToArray())
            {
                bool keep;
                try { keep = poll(); }
                catch (Exception e) { Debug.LogException(e); keep = false; }
                if (!keep) polls.Remove(poll);
            }
        }
    }

    internal class AnonymousObservable<T> : IObservable<T>
    {
        readonly Func<IObserver<T>, IDisposable> subscribe;
        public AnonymousObservable(Func<IObserver<T>, IDisposable> subscribe) { this.subscribe = subscribe; }
        public IDisposable Subscribe(IObserver<T> observer) { return subscribe(observer); }
    }

    internal class AnonymousObserver<T> : IObserver<T>
    {
        readonly Action<T> onNext;
        readonly Action<Exception> onError;
        readonly Action onCompleted;

        public AnonymousObserver(Action<T> onNext, Action<Exception> onError, Action onCompleted)
        {
            this.onNext = onNext;
            this.onError = onError;
            this.onCompleted = onCompleted;
        }

        public void OnNext(T value) { onNext(value); }
        public void OnError(Exception error) { onError(error); }
        public void OnCompleted() { onCompleted(); }
    }

    internal class ActionDisposable : IDisposable
    {
        Action dispose;
        public ActionDisposable(Action dispose) { this.dispose = dispose; }

        public void Dispose()
        {
            var d = dispose;
            dispose = null;
            if (d != null) d();
        }
    }
}
