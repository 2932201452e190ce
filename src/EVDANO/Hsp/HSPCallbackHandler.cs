using System.Collections.Generic;

namespace EVDANO.Hsp
{
    /// <summary>
    /// Keeps the callbacks of native requests under the handles that are passed to the native side.
    /// </summary>
    public class HSPCallbackHandler
    {
        private static Dictionary<int, object> _callbacks = new Dictionary<int, object>();
        private static int _lastHandle = 0;

        /// <summary>
        /// Keeps the callback and returns the new handle that its reply carries.
        /// </summary>
        public static int RegisterCallback(object callback)
        {
            _lastHandle++;
            _callbacks[_lastHandle] = callback;
            return _lastHandle;
        }
    }
}
