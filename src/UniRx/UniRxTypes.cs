/*
 * Core UniRx contracts: its own IObservable and IObserver pair, reactive properties and commands,
 * schedulers, message brokers and supporting enums.
 */
using System;
using System.Collections;

namespace UniRx
{
    public enum CountChangedStatus
    {
        Increment = 0,
        Decrement = 1,
        Empty = 2,
        Max = 3,
    }

    public enum FrameCountType
    {
        Update = 0,
        FixedUpdate = 1,
        EndOfFrame = 2,
    }

    /// <summary>
    /// Async message publishing: the returned IObservable&lt;Unit&gt; represents the handlers' work
    /// for this message.
    /// </summary>
    public interface IAsyncMessagePublisher
    {
        IObservable<Unit> PublishAsync<T>(T message);
    }

    /// <summary>
    /// Each receiver returns an IObservable&lt;Unit&gt; per message, which PublishAsync can
    /// combine.
    /// </summary>
    public interface IAsyncMessageReceiver
    {
        IDisposable Subscribe<T>(Func<T, IObservable<Unit>> asyncMessageReceiver);
    }

    public interface IAsyncReactiveCommand<T>
    {
        /// <summary>
        /// CanExecute is itself reactive, so buttons can follow it, and Execute returns a
        /// disposable for the running action.
        /// </summary>
        IReadOnlyReactiveProperty<bool> CanExecute { get; }
        IDisposable Execute(T parameter);
        IDisposable Subscribe(Func<T, IObservable<Unit>> asyncAction);
    }

    public interface ICancelable : IDisposable
    {
        bool IsDisposed { get; }
    }

    public interface IConnectableObservable<T> : IObservable<T>
    {
        IDisposable Connect();
    }

    internal interface ICustomYieldInstructionErrorHandler
    {
        bool HasError { get; }
        Exception Error { get; }
        bool IsReThrowOnError { get; }
        void ForceDisableRethrowOnError();
        void ForceEnableRethrowOnError();
    }

    public interface IEventPattern<TSender, TEventArgs>
    {
        TSender Sender { get; }
        TEventArgs EventArgs { get; }
    }

    public interface IGroupedObservable<TKey, TElement> : IObservable<TElement>
    {
        TKey Key { get; }
    }

    public interface IMessagePublisher
    {
        void Publish<T>(T message);
    }

    public interface IMessageReceiver
    {
        IObservable<T> Receive<T>();
    }

    /// <summary>
    /// Declared inside the UniRx namespace, so within it this takes precedence over
    /// System.IObservable&lt;T&gt;.
    /// </summary>
    public interface IObservable<T>
    {
        IDisposable Subscribe(IObserver<T> observer);
    }

    /// <summary>
    /// Rx contract: OnNext may be called repeatedly, followed by at most one OnError or
    /// OnCompleted.
    /// </summary>
    public interface IObserver<T>
    {
        void OnCompleted();
        void OnError(Exception error);
        void OnNext(T value);
    }

    public interface IOptimizedObservable<T> : IObservable<T>
    {
        bool IsRequiredSubscribeOnCurrentThread();
    }

    public interface IProgress<T>
    {
        void Report(T value);
    }

    public interface IReactiveCommand<T> : IObservable<T>
    {
        IReadOnlyReactiveProperty<bool> CanExecute { get; }
        bool Execute(T parameter);
    }

    public interface IReactiveProperty<T> : IReadOnlyReactiveProperty<T>, IObservable<T>
    {
        /// <summary>
        /// The new Value hides the getter-only Value of IReadOnlyReactiveProperty and adds a
        /// setter.
        /// </summary>
        new T Value { get; set; }
    }

    public interface IReadOnlyReactiveProperty<T> : IObservable<T>
    {
        T Value { get; }
        bool HasValue { get; }
    }

    /// <summary>
    /// Now is the scheduler's clock. The TimeSpan overload runs the action after dueTime, and each
    /// returned IDisposable cancels its pending work.
    /// </summary>
    public interface IScheduler
    {
        DateTimeOffset Now { get; }
        IDisposable Schedule(Action action);
        IDisposable Schedule(TimeSpan dueTime, Action action);
    }

    public interface ISchedulerLongRunning
    {
        /// <summary>
        /// The action receives an ICancelable, whose IsDisposed it can check to stop work.
        /// </summary>
        IDisposable ScheduleLongRunning(Action<ICancelable> action);
    }

    public interface ISchedulerPeriodic
    {
        /// <summary>
        /// Runs the action repeatedly at the given period until the returned IDisposable is
        /// disposed.
        /// </summary>
        IDisposable SchedulePeriodic(TimeSpan period, Action action);
    }

    public interface ISchedulerQueueing
    {
        /// <summary>
        /// The state is passed into the action together with a cancel token that is checked before
        /// it runs.
        /// </summary>
        void ScheduleQueueing<T>(ICancelable cancel, T state, Action<T> action);
    }

    public interface IStructuralComparable
    {
        int CompareTo(object other, IComparer comparer);
    }

    internal interface ITuple
    {
        string ToString();
    }

    public enum MainThreadDispatchType
    {
        Update = 0,
        FixedUpdate = 1,
        EndOfFrame = 2,
        GameObjectUpdate = 3,
        LateUpdate = 4,
        /// <summary>
        /// Marked Obsolete, so the compiler warns wherever AfterUpdate is used.
        /// </summary>
        [Obsolete]
        AfterUpdate = 5,
    }

    /// <summary>
    /// One value for each IObserver callback.
    /// </summary>
    public enum NotificationKind
    {
        OnNext = 0,
        OnError = 1,
        OnCompleted = 2,
    }
}
