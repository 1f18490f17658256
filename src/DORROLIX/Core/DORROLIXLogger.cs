/*
 * Base MonoBehaviour whose protected helpers forward to DORROLIXConsoleCore with the component
 * itself as context. Each line therefore carries the derived type and GameObject name, such as
 * [EnemyAI::Boss], and Unity links the console entry to that object.
 */
using DORROLIX.Utilities;
using UnityEngine;

namespace DORROLIX.Core
{
    public class DORROLIXLogger : MonoBehaviour
    {
        protected void Log(object a_msg, string a_customLabel = null)
        {
            DORROLIXConsoleCore.Log(a_msg, this, a_customLabel);
        }

        protected void LogDebug(object a_msg, string a_customLabel = null)
        {
            DORROLIXConsoleCore.LogDebug(a_msg, this, a_customLabel);
        }

        protected void LogWarning(object a_msg, string a_customLabel = null)
        {
            DORROLIXConsoleCore.LogWarning(a_msg, this, a_customLabel);
        }

        protected void LogError(object a_msg, string a_customLabel = null)
        {
            DORROLIXConsoleCore.LogError(a_msg, this, a_customLabel);
        }
    }
}
