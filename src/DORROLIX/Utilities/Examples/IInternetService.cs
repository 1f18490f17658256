/*
 * Declares two callback-based calls: one delivers JSON data as a string, the other signals that a
 * session has started.
 */
using System;

namespace DORROLIX.Utilities.Examples
{
    public interface IInternetService
    {
        void GetJsonData(Action<string> a_callback);
        void StartSession(Action a_callback);
    }
}
