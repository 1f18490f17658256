using System;

namespace DORROLIX.Utilities.Examples
{
    public interface IInternetService
    {
        void GetJasonData(Action<string> a_callback);
        void StartSession(Action a_callback);
    }
}
