namespace DORROLIX.Reactive
{
    /// <summary>
    ///     Defines the build to publish streams to the message receiver.
    /// </summary>
    public interface IMessageBuilder
    {
        /// <summary>
        ///     Publishes a message with the following type T.
        /// </summary>
        /// <typeparam name="T">Type of message</typeparam>
        /// <param name="a_eventId">Specified event id which listeners lister to</param>
        /// <param name="a_message">Message to pass to stream listeners</param>
        void Publish<T>(object a_eventId, T a_message);
    }
}
