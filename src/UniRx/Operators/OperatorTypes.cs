/*
 * Delegates for three- and four-source CombineLatest and Zip selectors, plus internal interfaces
 * through which the observer of each source reports to its parent operator.
 */
using System;

namespace UniRx.Operators
{
    public delegate TR CombineLatestFunc<T1, T2, T3, TR>(T1 arg1, T2 arg2, T3 arg3);
    public delegate TR CombineLatestFunc<T1, T2, T3, T4, TR>(T1 arg1, T2 arg2, T3 arg3, T4 arg4);

    internal interface ICombineLatestObservable
    {
        /// <summary>
        /// The index identifies which source produced the value or finished.
        /// </summary>
        void Publish(int index);
        void Fail(Exception error);
        void Done(int index);
    }

    internal interface ISelect<TR>
    {
        IObservable<TR> CombinePredicate(Func<TR, bool> predicate);
    }

    internal interface IZipLatestObservable
    {
        void Publish(int index);
        void Fail(Exception error);
        void Done(int index);
    }

    internal interface IZipObservable
    {
        /// <summary>
        /// Zip observers report by source index that a queued value is ready, and report errors and
        /// completion the same way.
        /// </summary>
        void Dequeue(int index);
        void Fail(Exception error);
        void Done(int index);
    }

    public delegate TR ZipFunc<T1, T2, T3, TR>(T1 arg1, T2 arg2, T3 arg3);
    public delegate TR ZipFunc<T1, T2, T3, T4, TR>(T1 arg1, T2 arg2, T3 arg3, T4 arg4);
}
