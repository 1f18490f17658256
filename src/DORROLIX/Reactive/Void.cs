namespace DORROLIX.Reactive
{
    /// <summary>
    /// A message with no data, for streams where only the fact that something happened matters.
    /// It is a struct, so default(Void) is a valid value.
    /// </summary>
    public struct Void
    {
    }
}
