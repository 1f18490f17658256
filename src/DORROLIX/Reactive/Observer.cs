/*
 * Declares receivers for parameterless and typed notifications, each with OnNext and OnCompleted.
 */
namespace DORROLIX.Reactive
{
    public interface Observer
    {
        void OnNext();
        void OnCompleted();
    }

    public interface Observer<in T>
    {
        void OnNext(T a_value);
        void OnCompleted();
    }
}
