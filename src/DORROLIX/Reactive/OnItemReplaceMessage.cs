namespace DORROLIX.Reactive
{
    /// <summary>
    /// Index is where the item sits; OldValue is the item that was there, NewValue the one now there.
    /// </summary>
    public struct OnItemReplaceMessage<T>
    {
        public readonly int Index;
        public readonly T   OldValue;
        public readonly T   NewValue;

        public OnItemReplaceMessage(int a_index, T a_oldValue, T a_newValue)
        {
            Index    = a_index;
            OldValue = a_oldValue;
            NewValue = a_newValue;
        }
    }
}
