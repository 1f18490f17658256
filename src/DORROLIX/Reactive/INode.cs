/*
 * Describes a doubly linked node with a read-only value and settable Next and Prev links.
 */
namespace DORROLIX.Reactive
{
    public interface INode<T>
    {
        T Value { get; }
        INode<T> Next { get; set; }
        INode<T> Prev { get; set; }
    }
}
