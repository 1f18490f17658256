namespace DORROLIX.Reactive
{
    /// <summary>
    ///     Publishes and receives messages through the same object.
    /// </summary>
    public interface IMessageBroker : IMessageBuilder, IMessageReceiver
    {
    }
}
