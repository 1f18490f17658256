/*
 * Checks a condition. When it is false, logs through DORROLIXConsoleCore.LogAssert, pauses the
 * editor with Debug.Break and then throws. A true condition returns at once.
 */
using DORROLIX.Utilities;
using UnityEngine;

namespace DORROLIX.Core
{
    internal class DORROLIXAssert
    {
        internal static void Test(bool a_test, Object a_context, string a_msg = "")
        {
            if (a_test)
            {
                return;
            }

            DORROLIXConsoleCore.LogAssert(a_msg, a_context);

            Debug.Break();

            // Only the editor throws. In a player build the call returns and execution continues
            // after the failed check.
            if (Application.isEditor)
            {
                throw new System.Exception();
            }
        }

        internal static void Test(bool a_test, string a_msg = "")
        {
            if (a_test)
            {
                return;
            }

            DORROLIXConsoleCore.LogAssert(a_msg);

            Debug.Break();

            if (Application.isEditor)
            {
                throw new System.Exception();
            }
        }
    }
}
