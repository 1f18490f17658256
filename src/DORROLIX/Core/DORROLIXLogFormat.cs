/*
 * Builds the bracketed segments that DORROLIXConsoleCore joins into each log line, using colors
 * from DORROLIXConsoleColors. The string extensions add their tags only inside the editor.
 */
using UnityEngine;

namespace DORROLIX.Core
{
    internal class DORROLIXLogFormat
    {
        internal static string GetPrefix()
        {
            string prefix = string.Empty;

            if (!Application.isEditor)
            {
                prefix += "=====> ";
            }

            // The chain applies to the literal alone, so outside the editor the arrow stays
            // outside the brackets, giving '=====> [ALVEVEL]'.
            return prefix + "ALVEVEL"
                .Color(DORROLIXConsoleColors.DORROLIX_PREFIX)
                .Brackets().Bold();
        }

        internal static string GetDebugPrefix()
        {
            // Brackets is applied last here, so the square brackets sit outside the bold and color
            // tags, unlike the other segments.
            return "DEBUG"
                .Bold().Color(DORROLIXConsoleColors.DEBUG_PREFIX)
                .Brackets();
        }

        internal static string FormatCustomLabel(string a_label)
        {
            return a_label.Color(DORROLIXConsoleColors.CUSTOM_LABEL)
                .Brackets().Bold();
        }

        internal static string FormatTypeOnly(string a_typeName)
        {
            return a_typeName.Color(DORROLIXConsoleColors.TYPE)
                .Brackets().Bold();
        }

        internal static string FormatTypeAndGameObject(string a_typeName, string a_gameObjectName)
        {
            return (a_typeName.Color(DORROLIXConsoleColors.TYPE) +
                    "::" +
                    a_gameObjectName.Color(DORROLIXConsoleColors.GAME_OBJECT))
                .Brackets().Bold();
        }
    }
}
