/*
 * Two-state filter with OnRange and OutOfRange, and no Idle state like BufferTimeFilter.
 */
namespace DORROLIX.Reactive
{
    public enum TimeFilter
    {
        OnRange,
        OutOfRange,
    }
}
