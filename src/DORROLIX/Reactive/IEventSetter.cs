namespace DORROLIX.Reactive
{
    /// <summary>
    ///     Sets the event message type.
    /// </summary>
    public interface IEventSetter
    {
        /// <summary>
        /// Fixes the message type for the stream chosen by IMessageReceiver.Receive.
        /// </summary>
        Observable<T> WithMessage<T>();
    }
}
