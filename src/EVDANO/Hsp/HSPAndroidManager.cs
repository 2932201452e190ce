using System;
using UnityEngine;

namespace EVDANO.Hsp
{
    /// <summary>
    /// Opens an Android class of the HSP Unity package by its short name and passes static calls
    /// on to it; disposing it disposes the class.
    /// </summary>
    public class HSPAndroidManager : IDisposable
    {
        private const string JAVA_PACKAGE = "com.evlerel.hsp.unity.";

        private AndroidJavaClass _javaClass;

        public HSPAndroidManager(string className)
        {
            _javaClass = new AndroidJavaClass(JAVA_PACKAGE + className);
        }

        public void CallStatic(string methodName, object[] args)
        {
            _javaClass.CallStatic(methodName, args);
        }

        public T CallStatic<T>(string methodName, object[] args)
        {
            return _javaClass.CallStatic<T>(methodName, args);
        }

        public void Dispose()
        {
            _javaClass.Dispose();
        }
    }
}
