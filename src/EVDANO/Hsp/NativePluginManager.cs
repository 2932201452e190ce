using UnityEngine;

namespace EVDANO.Hsp
{
    /// <summary>
    /// This class provides the management for using Android Plugin.
    /// </summary>
    public class NativePluginManager
    {
        private static AndroidJavaClass _activityClass = new AndroidJavaClass("com.evlerel.hsp.unity.HspUnityActivity");
        /// <summary>
        /// The handle is passed as is to the native "hspReleaseObject" on a class created once for
        /// the whole process.
        /// </summary>
        public static void ReleaseObject(int handle)
        {
            _activityClass.CallStatic("hspReleaseObject", new object[]{handle});
        }
    }
}
