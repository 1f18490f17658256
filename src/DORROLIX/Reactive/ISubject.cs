namespace DORROLIX.Reactive
{
    /// <summary>
    /// Both sides of a stream in one object: values pushed in through Observer reach whoever
    /// subscribed through Observable.
    /// </summary>
    public interface ISubject : Observer, Observable
    {
    }

    /// <summary>
    /// T is used both in (Observer) and out (Observable), so it stays invariant here.
    /// </summary>
    public interface ISubject<T> : Observer<T>, Observable<T>
    {
    }
}
