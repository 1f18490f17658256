/*
 * Public entry points that forward straight to DORROLIXAssert and to the internal methods of
 * DORROLIXConsoleCore, so code outside this assembly can log and assert. Each log level has a
 * plain form and a form taking a UnityEngine.Object context. The context form adds the object's
 * type and GameObject name to the line and links the console entry to it.
 */
using DORROLIX.Core;
using UnityEngine;

namespace DORROLIX.Utilities
{
    public static class DORROLIXConsole
    {
        /// <summary>
        /// A failed test logs, pauses the editor and, in the editor, throws. In a player build
        /// execution continues.
        /// </summary>
        public static void Assert(bool a_test, Object a_context, string a_msg = "")
        {
            DORROLIXAssert.Test(a_test, a_context, a_msg);
        }

        public static void Assert(bool a_test, string a_msg = "")
        {
            DORROLIXAssert.Test(a_test, a_msg);
        }

        /// <summary>
        /// Always fails, with a_msg wrapped. AssertNoYetImplemented("jump") logs 'Not Yet
        /// Implemented (jump)', and an empty message gives 'Not Yet Implemented ()'.
        /// </summary>
        public static void AssertNoYetImplemented(Object a_context, string a_msg = "")
        {
            DORROLIXAssert.Test(false, a_context, $"Not Yet Implemented ({a_msg})");
        }

        public static void AssertNoYetImplemented(string a_msg = "")
        {
            DORROLIXAssert.Test(false, $"Not Yet Implemented ({a_msg})");
        }

        public static void Log(object a_msg, string a_customLabel = null)
        {
            DORROLIXConsoleCore.Log(a_msg, a_customLabel);
        }

        public static void Log(object a_msg, UnityEngine.Object a_object, string a_customLabel = null)
        {
            DORROLIXConsoleCore.Log(a_msg, a_object, a_customLabel);
        }

        public static void LogDebug(object a_msg, string a_customLabel = null)
        {
            DORROLIXConsoleCore.LogDebug(a_msg, a_customLabel);
        }

        public static void LogDebug(object a_msg, UnityEngine.Object a_object, string a_customLabel = null)
        {
            DORROLIXConsoleCore.LogDebug(a_msg, a_object, a_customLabel);
        }

        public static void LogWarning(object a_msg, string a_customLabel = null)
        {
            DORROLIXConsoleCore.LogWarning(a_msg, a_customLabel);
        }

        public static void LogWarning(object a_msg, UnityEngine.Object a_object, string a_customLabel = null)
        {
            DORROLIXConsoleCore.LogWarning(a_msg, a_object, a_customLabel);
        }

        public static void LogError(object a_msg, string a_customLabel = null)
        {
            DORROLIXConsoleCore.LogError(a_msg, a_customLabel);
        }

        public static void LogError(object a_msg, UnityEngine.Object a_object, string a_customLabel = null)
        {
            DORROLIXConsoleCore.LogError(a_msg, a_object, a_customLabel);
        }
    }
}
