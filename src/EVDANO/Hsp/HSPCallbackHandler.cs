using System;
using System.Collections.Generic;
using UnityEngine;

namespace EVDANO.Hsp
{
    /// <summary>
    /// Keeps the callbacks of native requests under the handles that are passed to the native side,
    /// and delivers the replies. Put it on the object named in HSPUnityPlugin.ObjectName; the native
    /// side reaches it with UnitySendMessage(ObjectName, "OnCallback", data).
    /// </summary>
    public class HSPCallbackHandler : MonoBehaviour
    {
        private static Dictionary<int, KeyValuePair<Type, object>> _callbacks = new Dictionary<int, KeyValuePair<Type, object>>();
        private static int _lastHandle = 0;

        /// <summary>
        /// Keeps the callback under the callback interface of its request, which a game's callback
        /// object may implement beside others, and returns the new handle that its reply carries.
        /// </summary>
        public static int RegisterCallback<T>(T callback)
        {
            _lastHandle++;
            _callbacks[_lastHandle] = new KeyValuePair<Type, object>(typeof(T), callback);
            return _lastHandle;
        }

        /// <summary>
        /// Reads a reply written with Util.StringBuilder: handle, result code, result detail, then
        /// the values of that reply. It calls the callback kept under the handle, forgets it, and
        /// releases the native object.
        /// </summary>
        public void OnCallback(string data)
        {
            string source = Util.GetSystemString(data);
            int handle = Util.StringBuilder.GetIntValue(ref source);
            HSPResult result = new HSPResult(Util.StringBuilder.GetIntValue(ref source), Util.StringBuilder.GetStringValue(ref source));
            KeyValuePair<Type, object> registered = _callbacks[handle];
            Type type = registered.Key;
            object callback = registered.Value;
            _callbacks.Remove(handle);

            if (type == typeof(HSPTwitter.HSPTwitterLoginCB))
            {
                ((HSPTwitter.HSPTwitterLoginCB)callback).OnLogin(result);
            }
            else if (type == typeof(HSPTwitter.HSPTwitterLogoutCB))
            {
                ((HSPTwitter.HSPTwitterLogoutCB)callback).OnLogout(result);
            }
            else if (type == typeof(HSPTwitter.HSPTwitterVerifyAuthenticationCB))
            {
                ((HSPTwitter.HSPTwitterVerifyAuthenticationCB)callback).OnAuthenticationVerify(result);
            }
            else if (type == typeof(HSPTwitter.HSPTwitterFeedCB))
            {
                ((HSPTwitter.HSPTwitterFeedCB)callback).OnFeed(result);
            }
            else if (type == typeof(HSPTwitter.HSPTwitterFeedScreenShotCB))
            {
                ((HSPTwitter.HSPTwitterFeedScreenShotCB)callback).OnFeed(result);
            }
            else if (type == typeof(HSPTwitter.HSPTwitterFeedByUICB))
            {
                ((HSPTwitter.HSPTwitterFeedByUICB)callback).OnFeed(result);
            }
            else if (type == typeof(HSPTwitter.HSPTwitterFeedScreenShotByUICB))
            {
                ((HSPTwitter.HSPTwitterFeedScreenShotByUICB)callback).OnFeed(result);
            }
            else if (type == typeof(HSPTwitter.HSPTwitterRequestUserNameCB))
            {
                ((HSPTwitter.HSPTwitterRequestUserNameCB)callback).OnUserNameReceive(Util.StringBuilder.GetStringValue(ref source), result);
            }
            else if (type == typeof(HSPTwitter.HSPTwitterRequestFriendListCB))
            {
                List<long> friendIds = new List<long>();
                int count = Util.StringBuilder.GetIntValue(ref source);
                for (int i = 0; i < count; i++)
                {
                    friendIds.Add(Util.StringBuilder.GetLongValue(ref source));
                }
                ((HSPTwitter.HSPTwitterRequestFriendListCB)callback).OnFriendListReceive(friendIds, result);
            }
            else if (type == typeof(HSPTwitter.HSPTwitterRequestFriendInfosCB))
            {
                List<long> idArray = new List<long>();
                List<string> nameArray = new List<string>();
                List<string> imageUrlArray = new List<string>();
                int count = Util.StringBuilder.GetIntValue(ref source);
                for (int i = 0; i < count; i++)
                {
                    idArray.Add(Util.StringBuilder.GetLongValue(ref source));
                    nameArray.Add(Util.StringBuilder.GetStringValue(ref source));
                    imageUrlArray.Add(Util.StringBuilder.GetStringValue(ref source));
                }
                ((HSPTwitter.HSPTwitterRequestFriendInfosCB)callback).OnFriendInfosReceive(idArray, nameArray, imageUrlArray, result);
            }
            else if (type == typeof(HSPWebClient.HSPWebClientCB))
            {
                ((HSPWebClient.HSPWebClientCB)callback).OnResult(Util.StringBuilder.GetStringValue(ref source), result);
            }

            NativePluginManager.ReleaseObject(handle);
        }
    }
}
