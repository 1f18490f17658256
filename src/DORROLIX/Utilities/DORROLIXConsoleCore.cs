/*
 * Formats log lines, filters them by static switches, writes them to the Unity console and passes
 * them to static subscriber events. Each level has a plain overload built by _Log and a context
 * overload built by _LogWithContext, which adds the object's type and GameObject name; debug
 * variants add a DEBUG tag. Every entry point builds the full string before checking its switch,
 * so suppressed messages are still formatted. The switches are static and shared by all callers,
 * so toggling one affects every later log in the process.
 */
using System;
using System.Diagnostics;
using DORROLIX.Core;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

namespace DORROLIX.Utilities
{
    public static class DORROLIXConsoleCore
    {
        private class InternalMessage
        {
            public string Message;

            public Object Object;

            public InternalMessage(string a_message, Object a_object)
            {
                Message = a_message;
                Object = a_object;
            }
        }

        /// <summary>
        /// Raised with the formatted line after Debug.Log for standard messages, so other code can
        /// mirror console output. Being static, handlers stay attached until removed.
        /// </summary>
        public static event Action<string> OnLog;

        public static event Action<string> OnLogDebug;

        public static event Action<string> OnLogWarning;

        public static event Action<string> OnLogError;

        /// <summary>
        /// The plain LogAssert passes the red tag and message without the prefix. The context
        /// overload passes the full formatted line.
        /// </summary>
        public static event Action<string> OnLogAssert;

        /// <summary>
        /// Gates only the two LogDebug overloads.
        /// </summary>
        private static bool s_showDebugLog = true;

        /// <summary>
        /// Shared by Log, LogWarning and LogError; there is no separate switch for warnings or
        /// errors.
        /// </summary>
        private static bool s_showStandardLogs = true;

        /// <summary>
        /// Gates only the assert log line. DORROLIXAssert still pauses and, in the editor, throws
        /// when this is off.
        /// </summary>
        private static bool s_showAsserts = true;

        /// <summary>
        /// When false, context overloads skip GenerateObjectInfo entirely and leave out the
        /// [Type::GameObject] block.
        /// </summary>
        private static bool s_showObjectInfo = true;

        /// <summary>
        /// When false, labels are dropped from every format even when a caller passes one.
        /// </summary>
        private static bool s_showCustomLabels = true;

        public static void ToggleDebugLog(bool a_enable)
        {
            s_showDebugLog = a_enable;
        }

        public static void ToggleStandardLogs(bool a_enable)
        {
            s_showStandardLogs = a_enable;
        }

        public static void ToggleAssertLogs(bool a_enable)
        {
            s_showAsserts = a_enable;
        }

        /// <summary>
        /// Like DisableAllLogs, this touches only the three output switches. Object info and custom
        /// label display keep their current setting.
        /// </summary>
        public static void EnableAllLogs()
        {
            s_showDebugLog = true;
            s_showStandardLogs = true;
            s_showAsserts = true;
        }

        public static void DisableAllLogs()
        {
            s_showDebugLog = false;
            s_showStandardLogs = false;
            s_showAsserts = false;
        }

        public static void ToggleObjectInfo(bool a_enable)
        {
            s_showObjectInfo = a_enable;
        }

        public static void ToggleCustomLabels(bool a_enable)
        {
            s_showCustomLabels = a_enable;
        }

        /// <summary>
        /// Raising an event that has no handlers would throw NullReferenceException, so the null
        /// check returns first. The other Call helpers follow the same pattern.
        /// </summary>
        private static void CallLog(string a_msg)
        {
            if (OnLog == null)
            {
                return;
            }

            OnLog(a_msg);
        }

        /// <summary>
        /// The Conditional attribute makes the compiler drop every call to this method unless the
        /// SHOW_DEBUG_MSG symbol is defined where the call is compiled.
        /// </summary>
        [Conditional("SHOW_DEBUG_MSG")]
        private static void CallLogDebug(string a_msg)
        {
            if (OnLogDebug == null)
            {
                return;
            }

            OnLogDebug(a_msg);
        }

        private static void CallLogWarning(string a_msg)
        {
            if (OnLogWarning == null)
            {
                return;
            }

            OnLogWarning(a_msg);
        }

        private static void CallLogError(string a_msg)
        {
            if (OnLogError == null)
            {
                return;
            }

            OnLogError(a_msg);
        }

        private static void CallLogAssert(string a_msg)
        {
            if (OnLogAssert == null)
            {
                return;
            }

            OnLogAssert(a_msg);
        }

        /// <summary>
        /// In a player build, Log("Hi") with no label yields '=====&gt; [ALVEVEL] : Hi'. In the
        /// editor the same parts carry color and bold tags.
        /// </summary>
        internal static void Log(object a_Msg, string a_customLabel = null)
        {
            string l_message = _Log(a_Msg, a_customLabel);

            if (!s_showStandardLogs)
            {
                return;
            }

            Debug.Log(l_message);
            // Subscribers hear a line only after Debug.Log has written it, and only while the
            // switch is on.
            CallLog(l_message);
        }

        /// <summary>
        /// Unlike the other entry points, this raises no subscriber event; only Debug.Log receives
        /// debug lines.
        /// </summary>
        internal static void LogDebug(object a_msg, string a_customLabel = null)
        {
            var l_message = _DebugLog(a_msg, a_customLabel);

            if (!s_showDebugLog)
            {
                return;
            }

            Debug.Log(l_message);
        }

        /// <summary>
        /// Warnings share s_showStandardLogs with Log and LogError, so ToggleStandardLogs(false)
        /// silences all three.
        /// </summary>
        internal static void LogWarning(object a_msg, string a_customLabel = null)
        {
            string l_message = _Log(a_msg, a_customLabel);

            if (!s_showStandardLogs)
            {
                return;
            }

            Debug.LogWarning(l_message);
            CallLogWarning(l_message);
        }

        internal static void LogError(object a_msg, string a_customLabel = null)
        {
            string l_message = _Log(a_msg, a_customLabel);

            if (!s_showStandardLogs)
            {
                return;
            }

            Debug.LogError(l_message);
            CallLogError(l_message);
        }

        /// <summary>
        /// The assert tag joins the message before _Log, so it lands after the prefix and
        /// separator. In a player build this gives '=====&gt; [ALVEVEL] : Assertion failed : x'.
        /// Subscribers receive msg, the tag and message without the prefix.
        /// </summary>
        internal static void LogAssert(object a_msg)
        {
            string msg = "Assertion failed : ".Bold().Color("red") + a_msg;
            string l_message = _Log(msg);

            if (!s_showAsserts)
            {
                return;
            }

            Debug.LogError(l_message);
            CallLogAssert(msg);
        }

        /// <summary>
        /// Joins prefix, optional label and separator with the message. String concatenation turns
        /// a null a_msg into nothing and other objects into their ToString. A label of "" is not
        /// null, so it still shows as empty brackets.
        /// </summary>
        private static string _Log(object a_msg, string a_customLabel = null)
        {
            return DORROLIXLogFormat.GetPrefix() +
                   (a_customLabel == null || !s_showCustomLabels ? string.Empty : DORROLIXLogFormat.FormatCustomLabel(a_customLabel)) +
                   " : ".Bold() +
                   a_msg;
        }

        /// <summary>
        /// Same as _Log with the DEBUG tag between prefix and label. For label AI a player build
        /// prints '=====&gt; [ALVEVEL][DEBUG][AI] : msg'.
        /// </summary>
        private static string _DebugLog(object a_msg, string a_customLabel = null)
        {
            return DORROLIXLogFormat.GetPrefix() +
                   DORROLIXLogFormat.GetDebugPrefix() +
                   (a_customLabel == null || !s_showCustomLabels ? string.Empty : DORROLIXLogFormat.FormatCustomLabel(a_customLabel)) +
                   " : ".Bold() +
                   a_msg;
        }

        /// <summary>
        /// Passing a_object to Debug.Log lets Unity highlight that object when the console entry is
        /// selected.
        /// </summary>
        internal static void Log(object a_msg, UnityEngine.Object a_object, string a_customLabel = null)
        {
            string l_message = _LogWithContext(a_msg, a_object, a_customLabel);

            if (!s_showStandardLogs)
            {
                return;
            }

            Debug.Log(l_message, a_object);
            CallLog(l_message);
        }

        internal static void LogDebug(object a_msg, UnityEngine.Object a_object, string a_customLabel = null)
        {
            string l_message = _DebugLogWithContext(a_msg, a_object, a_customLabel);

            if (!s_showDebugLog)
            {
                return;
            }

            Debug.Log(l_message, a_object);
        }

        internal static void LogWarning(object a_msg, UnityEngine.Object a_object, string a_customLabel = null)
        {
            string l_message = _LogWithContext(a_msg, a_object, a_customLabel);

            if (!s_showStandardLogs)
            {
                return;
            }

            Debug.LogWarning(l_message, a_object);
            CallLogWarning(l_message);
        }

        internal static void LogError(object a_msg, UnityEngine.Object a_object, string a_customLabel = null)
        {
            string l_message = _LogWithContext(a_msg, a_object, a_customLabel);

            if (!s_showStandardLogs)
            {
                return;
            }

            Debug.LogError(l_message, a_object);
            CallLogError(l_message);
        }

        /// <summary>
        /// Unlike the plain overload, OnLogAssert subscribers receive the full formatted line,
        /// including prefix and object info.
        /// </summary>
        internal static void LogAssert(object a_msg, Object a_object)
        {
            string l_message = _LogWithContext("Assertion failed : ".Bold().Color("red") + a_msg, a_object, null);

            if (!s_showAsserts)
            {
                return;
            }

            Debug.LogError(l_message, a_object);
            CallLogAssert(l_message);
        }

        /// <summary>
        /// Order is prefix, label, then object info, for example '=====&gt;
        /// [ALVEVEL][Net][Player::Hero] : msg' in a player build. a_object must be non-null while
        /// s_showObjectInfo is on, because GenerateObjectInfo calls GetType on it.
        /// </summary>
        private static string _LogWithContext(object a_msg, UnityEngine.Object a_object, string a_customLabel)
        {
            string prefix = DORROLIXLogFormat.GetPrefix();

            string objectInfo = s_showObjectInfo ? GenerateObjectInfo(a_object) : string.Empty;

            string customLabel = a_customLabel == null || !s_showCustomLabels ? string.Empty : DORROLIXLogFormat.FormatCustomLabel(a_customLabel);

            return prefix +
                   customLabel +
                   objectInfo +
                   " : ".Bold() +
                   a_msg;
        }

        /// <summary>
        /// Places the DEBUG tag before label and object info, matching the order in _DebugLog.
        /// </summary>
        private static string _DebugLogWithContext(object a_msg, UnityEngine.Object a_object, string a_customLabel)
        {
            string prefix = DORROLIXLogFormat.GetPrefix();
            string debugPrefix = DORROLIXLogFormat.GetDebugPrefix();

            string objectInfo = s_showObjectInfo ? GenerateObjectInfo(a_object) : string.Empty;

            string customLabel = a_customLabel == null || !s_showCustomLabels ? string.Empty : DORROLIXLogFormat.FormatCustomLabel(a_customLabel);

            return prefix +
                   debugPrefix +
                   customLabel +
                   objectInfo +
                   " : ".Bold() +
                   a_msg;
        }

        /// <summary>
        /// GetType gives the runtime type, so a derived component reports its own class name.
        /// Objects that are not Components, such as ScriptableObject assets, get the type alone.
        /// Unity's overloaded == treats a destroyed component as null, so it also gets the type
        /// alone and gameObject is never read.
        /// </summary>
        private static string GenerateObjectInfo(Object a_object)
        {
            System.Type objType = a_object.GetType();

            Component comp = a_object as Component;

            if (comp == null)
            {
                return DORROLIXLogFormat.FormatTypeOnly(objType.Name);
            }

            string goName = comp.gameObject.name;

            return DORROLIXLogFormat.FormatTypeAndGameObject(objType.Name, goName);
        }
    }
}
