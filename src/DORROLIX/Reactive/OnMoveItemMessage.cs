namespace DORROLIX.Reactive
{
    /// <summary>
    /// The item moved from OldIndex and now sits at NewIndex.
    /// </summary>
    public struct OnMoveItemMessage<T>
    {
        public readonly T   Value;
        public readonly int OldIndex;
        public readonly int NewIndex;

        public OnMoveItemMessage(T a_value, int a_oldIndex, int a_newIndex)
        {
            Value    = a_value;
            OldIndex = a_oldIndex;
            NewIndex = a_newIndex;
        }
    }
}
