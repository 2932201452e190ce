/*
 * Formats and filters log messages for the Unity console and, in the web player, for the browser
 * console. It also packs and unpacks typed values in a "$"-delimited string. HSPLog keeps a static
 * LogLevel and ComponentName. Each public log method checks the level, builds the text through
 * MakeLogString and sends it to Unity's logger. The Add methods of Util.StringBuilder append a
 * value and a delimiter to a string passed by ref, and its Get methods consume one value from the
 * front of that string, so values must be read back in the order they were written.
 */
using UnityEngine;
using System;
using System.Collections.Generic;



namespace EVDANO.Hsp {
    /// <summary>
    /// This class provides various methods for logging.
    /// @image html HSP_PlatformFunction_Util_Log.png
    /// </summary>
    public class HSPLog
	{
        /// <summary>
        /// Sets the mode for log output.
        /// </summary>
        public static LogLevelType LogLevel { get; set; }

       /// <summary>
        /// This method sets the name of component's name for logging.
        /// </summary>
        public static string ComponentName { get; set; }

        /// <summary>
        /// Sends the text to the hosting page's JavaScript console.log through
        /// Application.ExternalCall; it is called only when Application.isWebPlayer is true.
        /// </summary>
        private static void JavascriptLog(string msg)
        {
            UnityEngine.Application.ExternalCall("console.log", msg);
        }

        /// <summary>
        /// Builds the prefix "[component][Type::method] " and appends the message; for
        /// ComponentName "Net", an object of type Foo, methodName "Run" and message "hi" the result
        /// is "[Net][Foo::Run] hi".
        /// </summary>
        private static string MakeLogString(string message, object classObj, string methodName)
        {
            // Starts as null so that a missing component adds nothing: C# string concatenation
            // treats null as empty, so with no component, object or method the result is just the
            // message.
            string fullLogMessage = null;
            if (!string.IsNullOrEmpty(HSPLog.ComponentName))
            {
                fullLogMessage = string.Format("[{0}]", ComponentName);
            }

            if (classObj != null)
            {
                // Only the runtime type name of classObj is used, never its contents.
                fullLogMessage += string.Format("[{0}", classObj.GetType().Name);
                if (string.IsNullOrEmpty(methodName))
                {
                    fullLogMessage += "] ";
                }
                else
                {
                    fullLogMessage += string.Format("::{0}] ", methodName);
                }
            }
            else if (!string.IsNullOrEmpty(methodName))
            {
                // Without an object the method name still gets its own brackets, so "Run" and "hi"
                // give "[::Run] hi".
                fullLogMessage += string.Format("[::{0}] ", methodName);
            }

            fullLogMessage += message;

            return fullLogMessage;
        }


        /// <summary>
        /// Outputs the debug log.
        /// </summary>
        public static void Debug(string message,
                                 object classObj = null,
                                 string methodName = null)
        {
            // Only DEBUG passes this check, so debug text is dropped at every other level.
            if (LogLevel == LogLevelType.DEBUG)
            {
                string fullLogMessage = MakeLogString(message, classObj, methodName);

                // In the web player the line goes both to Unity's log and to the browser console;
                // elsewhere it goes only to Unity's log.
                if (UnityEngine.Application.isWebPlayer)
                {
                    UnityEngine.Debug.Log(fullLogMessage);
                    JavascriptLog(fullLogMessage);
                }
                else
                {
                    UnityEngine.Debug.Log(fullLogMessage);
                }
            }
        }
        /// <summary>
        /// Outputs the info log.
        /// </summary>
		public static void Info(string message,
								 object classObj = null,
								 string methodName = null)
		{
            // Passes at DEBUG or INFO; the levels are compared one by one, not by their order.
            if (LogLevel == LogLevelType.DEBUG || LogLevel == LogLevelType.INFO)
			{
				string fullLogMessage = MakeLogString(message, classObj, methodName);
				if (UnityEngine.Application.isWebPlayer)
				{
					UnityEngine.Debug.Log(fullLogMessage);
					JavascriptLog(fullLogMessage);
				}
				else
				{
					UnityEngine.Debug.Log(fullLogMessage);
				}
			}
		}
        
        /// <summary>
        /// Outputs the warn log.
        /// </summary>
        public static void Warn(string message,
                                object classObj = null,
                                string methodName = null)
        {
            // Passes at DEBUG, INFO or WARN, and the text is written with LogWarning so Unity
            // shows it as a warning.
            if (LogLevel == LogLevelType.DEBUG || LogLevel == LogLevelType.INFO || LogLevel == LogLevelType.WARN)
            {
                string fullLogMessage = MakeLogString(message, classObj, methodName);
                if (UnityEngine.Application.isWebPlayer)
                {
                    UnityEngine.Debug.LogWarning(fullLogMessage);
                    JavascriptLog(fullLogMessage);
                } else {
                    UnityEngine.Debug.LogWarning(fullLogMessage);
                }
            }
        }
        /// <summary>
        /// Outputs the error log.
        /// </summary>
        public static void Error(string message,
                                 object classObj = null,
                                 string methodName = null)
        {
            // Errors have no level check and are written at every LogLevel.
            string fullLogMessage = MakeLogString(message, classObj, methodName);
            if (UnityEngine.Application.isWebPlayer)
            {
                UnityEngine.Debug.LogError(fullLogMessage);
                JavascriptLog(fullLogMessage);
            } else {
                UnityEngine.Debug.LogError(fullLogMessage);
            }
        }
        
    }

    /// <summary>
    /// This class provides helpers for strings passed to and from the native plugin.
    /// </summary>
    public class Util
    {
        /// <summary>
        /// Returns the given string as a system string.
        /// </summary>
        public static string GetSystemString(string data)
        {
            // Returns its argument unchanged, including null.
            return data;
        }

        /// <summary>
        /// Reads and writes values in a "$"-delimited string.
        /// Strings are stored as their length followed by the value.
        /// </summary>
        public class StringBuilder
        {
            /// <summary>
            /// Ends each stored value; a stored string may still contain "$", because its length is
            /// written before it.
            /// </summary>
            private const string DELIMETER = "$";
            private const string STRING_TRUE = "true";
            private const string STRING_FALSE = "false";

            /// <summary>
            /// Parses the text before the first "$" into resInt, then removes that text and the
            /// delimiter from source; returns false and leaves both untouched when no "$" is left.
            /// int.Parse throws on non-numeric text.
            /// </summary>
            public static bool GetIntValue(ref string source, ref int resInt)
            {
                int delimiterIndex = source.IndexOf(DELIMETER);
                if (delimiterIndex == -1)
                {
                    return false;
                }
                // Example: source "5$3$a$b$" gives resInt 5 and leaves "3$a$b$" for the next read.
                resInt = int.Parse(source.Substring(0, delimiterIndex));
                source = source.Remove(0, delimiterIndex + 1);
                return true;
            }

            public static bool GetLongValue(ref string source, ref long resLong)
            {
                int delimiterIndex = source.IndexOf(DELIMETER);
                if (delimiterIndex == -1)
                {
                    return false;
                }
                resLong = long.Parse(source.Substring(0, delimiterIndex));
                source = source.Remove(0, delimiterIndex + 1);
                return true;
            }

            public static bool GetDoubleValue(ref string source, ref double resDouble)
            {
                int delimiterIndex = source.IndexOf(DELIMETER);
                if (delimiterIndex == -1)
                {
                    return false;
                }
                // double.Parse uses the current culture, as does the concatenation in
                // AddDoubleValue that wrote the value.
                resDouble = double.Parse(source.Substring(0, delimiterIndex));
                source = source.Remove(0, delimiterIndex + 1);
                return true;
            }

            public static bool GetBoolValue(ref string source, ref bool resBool)
            {
                int delimiterIndex = source.IndexOf(DELIMETER);
                if (delimiterIndex == -1)
                {
                    return false;
                }
                // Case-sensitive: only the exact text "true" reads as true, and "True" or any
                // other text reads as false.
                resBool = source.Substring(0, delimiterIndex) == STRING_TRUE;
                source = source.Remove(0, delimiterIndex + 1);
                return true;
            }

            /// <summary>
            /// Reads a length prefix, then exactly that many characters, then drops one more
            /// character for the delimiter that AddStringValue writes after the value; "3$a$b$"
            /// gives "a$b" and leaves "". Throws if fewer characters remain than the length says.
            /// </summary>
            public static bool GetStringValue(ref string source, ref string resString)
            {
                int delimiterIndex = source.IndexOf(DELIMETER);
                if (delimiterIndex == -1)
                {
                    return false;
                }
                int length = int.Parse(source.Substring(0, delimiterIndex));
                source = source.Remove(0, delimiterIndex + 1);
                resString = source.Substring(0, length);
                // The +1 skips the trailing delimiter; an empty string is stored as "0$$" and
                // reads back as "" once that single "$" is removed.
                source = source.Remove(0, length + 1);
                return true;
            }

            /// <summary>
            /// Parses like the ref-result overload, but returns -1 when no delimiter is left, so a
            /// stored -1 reads the same as a used-up string.
            /// </summary>
            public static int GetIntValue(ref string source)
            {
                int delimiterIndex = source.IndexOf(DELIMETER);
                if (delimiterIndex == -1)
                {
                    return -1;
                }
                int value = int.Parse(source.Substring(0, delimiterIndex));
                source = source.Remove(0, delimiterIndex + 1);
                return value;
            }

            public static long GetLongValue(ref string source)
            {
                int delimiterIndex = source.IndexOf(DELIMETER);
                if (delimiterIndex == -1)
                {
                    return -1L;
                }
                long value = long.Parse(source.Substring(0, delimiterIndex));
                source = source.Remove(0, delimiterIndex + 1);
                return value;
            }

            public static double GetDoubleValue(ref string source)
            {
                int delimiterIndex = source.IndexOf(DELIMETER);
                if (delimiterIndex == -1)
                {
                    return -1d;
                }
                double value = double.Parse(source.Substring(0, delimiterIndex));
                source = source.Remove(0, delimiterIndex + 1);
                return value;
            }

            /// <summary>
            /// Returns false both for a stored "false" and when no delimiter remains.
            /// </summary>
            public static bool GetBoolValue(ref string source)
            {
                int delimiterIndex = source.IndexOf(DELIMETER);
                if (delimiterIndex == -1)
                {
                    return false;
                }
                bool value = source.Substring(0, delimiterIndex) == STRING_TRUE;
                source = source.Remove(0, delimiterIndex + 1);
                return value;
            }

            /// <summary>
            /// Returns null when no delimiter remains; otherwise it reads exactly as the ref-result
            /// overload.
            /// </summary>
            public static string GetStringValue(ref string source)
            {
                int delimiterIndex = source.IndexOf(DELIMETER);
                if (delimiterIndex == -1)
                {
                    return null;
                }
                int length = int.Parse(source.Substring(0, delimiterIndex));
                source = source.Remove(0, delimiterIndex + 1);
                string value = source.Substring(0, length);
                source = source.Remove(0, length + 1);
                return value;
            }

            /// <summary>
            /// Appends the number's text and "$"; for source "" and value 5, source becomes "5$".
            /// </summary>
            public static void AddIntValue(ref string source, int value)
            {
                source = source + value + DELIMETER;
            }

            public static void AddLongValue(ref string source, long value)
            {
                source = source + value + DELIMETER;
            }

            public static void AddDoubleValue(ref string source, double value)
            {
                source = source + value + DELIMETER;
            }

            /// <summary>
            /// Writes the literal "true" or "false", the only text that GetBoolValue compares
            /// against.
            /// </summary>
            public static void AddBoolValue(ref string source, bool value)
            {
                if (value)
                {
                    source = source + STRING_TRUE + DELIMETER;
                }
                else
                {
                    source = source + STRING_FALSE + DELIMETER;
                }
            }

            /// <summary>
            /// Writes the length, "$", the value and "$", so "a$b" becomes "3$a$b$"; a null value
            /// throws on value.Length.
            /// </summary>
            public static void AddStringValue(ref string source, string value)
            {
                source = source + value.Length + DELIMETER;
                source = source + value + DELIMETER;
            }
        }
    }
}
