/*
 * Color names and hex codes that DORROLIXLogFormat places into rich-text color tags, one for each
 * segment of a log line.
 */
using UnityEngine;

namespace DORROLIX.Core
{
    internal class DORROLIXConsoleColors
    {
        internal static readonly string DORROLIX_PREFIX = "#39A7CC";
        internal static readonly string TYPE = "orange";
        internal static readonly string GAME_OBJECT = "#B5DB42";
        internal static readonly string CUSTOM_LABEL = "teal";
        internal static readonly string DEBUG_PREFIX = "brown";
    }
}
