namespace DORROLIX.Reactive
{
    /// <summary>
    ///     Defines the receiver for subscribing event streams.
    /// </summary>
    public interface IMessageReceiver
    {
        /// <summary>
        ///     Receives the stream of the specified event.
        /// </summary>
        /// <param name="a_eventId">Specified event to receive</param>
        /// <returns>Message receiver</returns>
        IEventSetter Receive(object a_eventId);
    }
}
