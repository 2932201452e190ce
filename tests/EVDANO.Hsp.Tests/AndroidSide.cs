using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace EVDANO.Hsp.Tests
{
    /// <summary>
    /// A call that reached the Android side.
    /// </summary>
    record Call(string ClassName, string Method, object[] Args)
    {
        public int Handle => (int)Args[Args.Length - 1];
    }

    /// <summary>
    /// Plays the Android side for a test: records each call through AndroidJavaClass.JavaSide and
    /// hands it to the test's answer; replies reach the HSP handler's object through SendMessage.
    /// </summary>
    static class AndroidSide
    {
        public static readonly List<Call> Calls = new List<Call>();

        static AndroidSide()
        {
            HSPUnityPlugin.ObjectName = "HSPCallbackObject";
            new GameObject(HSPUnityPlugin.ObjectName).AddComponent<HSPCallbackHandler>();
        }

        public static Call Last => Calls[Calls.Count - 1];

        public static void Play(Func<Call, object> answer = null)
        {
            Calls.Clear();
            AndroidJavaClass.JavaSide = (className, method, args) =>
            {
                Call call = new Call(className, method, args);
                Calls.Add(call);
                return answer == null ? null : answer(call);
            };
        }

        /// <summary>
        /// Checks the class, method and arguments of the last call.
        /// </summary>
        public static void Reached(string className, string method, params object[] args)
        {
            Assert.Equal(className, Last.ClassName);
            Assert.Equal(method, Last.Method);
            Assert.Equal(args, Last.Args);
        }

        /// <summary>
        /// Sends the reply for the handle as UnitySendMessage(ObjectName, "OnCallback", data) does.
        /// </summary>
        public static void Reply(int handle, int code, string detail, params object[] values)
        {
            string data = "";
            Util.StringBuilder.AddIntValue(ref data, handle);
            Util.StringBuilder.AddIntValue(ref data, code);
            Util.StringBuilder.AddStringValue(ref data, detail);
            foreach (object value in values)
            {
                if (value is int) Util.StringBuilder.AddIntValue(ref data, (int)value);
                else if (value is long) Util.StringBuilder.AddLongValue(ref data, (long)value);
                else Util.StringBuilder.AddStringValue(ref data, (string)value);
            }
            GameObject.Find(HSPUnityPlugin.ObjectName).SendMessage("OnCallback", data);
        }
    }
}
