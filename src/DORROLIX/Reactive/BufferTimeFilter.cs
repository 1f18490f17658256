/*
 * Declares three filter states, Idle, OnRange and OutOfRange, numbered 0 to 2 by declaration
 * order.
 */
namespace DORROLIX.Reactive
{
    public enum BufferTimeFilter
    {
        Idle,
        OnRange,
        OutOfRange,
    }
}
