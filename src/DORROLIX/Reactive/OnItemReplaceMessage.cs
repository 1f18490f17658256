namespace DORROLIX.Reactive
{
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
