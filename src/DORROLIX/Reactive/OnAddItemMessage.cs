namespace DORROLIX.Reactive
{
    /// <summary>
    /// Index is where the item now sits in the collection.
    /// </summary>
    public struct OnAddItemMessage<T>
    {
        public readonly int Index;
        public readonly T   Value;

        public OnAddItemMessage(int a_index, T a_value)
        {
            Index = a_index;
            Value = a_value;
        }
    }
}
