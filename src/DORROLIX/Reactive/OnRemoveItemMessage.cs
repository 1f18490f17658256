namespace DORROLIX.Reactive
{
    /// <summary>
    /// Index is where the item sat before it was removed.
    /// </summary>
    public struct OnRemoveItemMessage<T>
    {
        public readonly int Index;
        public readonly T   Value;

        public OnRemoveItemMessage(int a_index, T a_value)
        {
            Index = a_index;
            Value = a_value;
        }
    }
}
