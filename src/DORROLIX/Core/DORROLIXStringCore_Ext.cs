/*
 * Rich-text helpers chained by the log formatting. Color and Bold wrap text in tags only inside
 * the editor and return it unchanged elsewhere.
 */
using UnityEngine;

namespace DORROLIX.Core
{
    internal static class DORROLIXStringCore_Ext
    {
        internal static string Color(this string a_text, string a_color)
        {
            if (!Application.isEditor)
            {
                return a_text;
            }

            return "<color=" + a_color + ">" + a_text + "</color>";
        }

        internal static string Bold(this string a_text)
        {
            if (!Application.isEditor)
            {
                return a_text;
            }

            return "<b>" + a_text + "</b>";
        }

        /// <summary>
        /// Not gated on the editor, so player logs keep their brackets.
        /// </summary>
        internal static string Brackets(this string a_text)
        {
            return "[" + a_text + "]";
        }
    }
}
