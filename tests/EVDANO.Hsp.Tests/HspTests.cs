/*
 * Drives the HSP web-client and Twitter requests against the Android side that AndroidSide
 * records, then feeds replies back through the handler's OnCallback. Each request test checks
 * three things: the class, method and arguments that reached the Android side, with the handle
 * appended last; that a reply to that handle reaches the right callback method with its decoded
 * values; and, on failure, the code, the detail and the release of the native object.
 */
using System.Collections.Generic;
using Xunit;

namespace EVDANO.Hsp.Tests
{
    public class HspTests
    {
        /// <summary>
        /// Inside this class the name Util resolves to this constant and not to the SDK's Util
        /// class, so replies are built through AndroidSide.Reply.
        /// </summary>
        const string Util = "com.evlerel.hsp.unity.HspUnityUtil";
        const string Twitter = "com.evlerel.hsp.unity.HspUnityTwitter";

        /// <summary>
        /// A game's callback object for every request, as one game script may be: it keeps the
        /// method that got the last reply, its values and the result.
        /// </summary>
        class Got : HSPWebClient.HSPWebClientCB, HSPTwitter.HSPTwitterLoginCB, HSPTwitter.HSPTwitterLogoutCB,
            HSPTwitter.HSPTwitterVerifyAuthenticationCB, HSPTwitter.HSPTwitterFeedCB, HSPTwitter.HSPTwitterFeedScreenShotCB,
            HSPTwitter.HSPTwitterFeedByUICB, HSPTwitter.HSPTwitterFeedScreenShotByUICB, HSPTwitter.HSPTwitterRequestUserNameCB,
            HSPTwitter.HSPTwitterRequestFriendListCB, HSPTwitter.HSPTwitterRequestFriendInfosCB
        {
            /// <summary>
            /// Holds the name of the last callback method called; each request gets a fresh Got, so
            /// one reply cannot satisfy the next request's check.
            /// </summary>
            public string Method;
            /// <summary>
            /// Holds the reply's decoded values in parameter order; it is empty for callbacks that
            /// take only a result, because Take's params array is then empty.
            /// </summary>
            public object[] Values;
            public HSPResult Result;

            void Take(string method, HSPResult result, params object[] values)
            {
                Method = method;
                Result = result;
                Values = values;
            }

            public void OnResult(string javaScript, HSPResult result) { Take("OnResult", result, javaScript); }
            public void OnLogin(HSPResult result) { Take("OnLogin", result); }
            public void OnLogout(HSPResult result) { Take("OnLogout", result); }
            public void OnAuthenticationVerify(HSPResult result) { Take("OnAuthenticationVerify", result); }
            /// <summary>
            /// One OnFeed serves all four feed interfaces, so the feed tests show that the reply
            /// arrived but not which interface the handler cast to.
            /// </summary>
            public void OnFeed(HSPResult result) { Take("OnFeed", result); }
            public void OnUserNameReceive(string name, HSPResult result) { Take("OnUserNameReceive", result, name); }
            public void OnFriendListReceive(List<long> friendIds, HSPResult result) { Take("OnFriendListReceive", result, friendIds); }
            public void OnFriendInfosReceive(List<long> idArray, List<string> nameArray, List<string> imageUrlArray, HSPResult result) { Take("OnFriendInfosReceive", result, idArray, nameArray, imageUrlArray); }
        }

        /// <summary>
        /// Checks the call that reached the Android side, replies success to its handle and
        /// checks that the callback got the reply.
        /// </summary>
        static void Answered(Got callback, string className, string method, object[] args, string callbackMethod, params object[] values)
        {
            // The handle must be read before Reply, because the handler's release of the native
            // object is itself an Android call, so after Reply, Last is that release.
            int handle = AndroidSide.Last.Handle;
            // The collection expression appends the handle to the expected arguments; for example,
            // the login's {true} becomes {true, handle}.
            AndroidSide.Reached(className, method, [.. args, handle]);
            // Code 0 makes IsSuccess true. The values follow the handle, code and detail, in the
            // order in which the handler reads them.
            AndroidSide.Reply(handle, 0, "ok", values);
            Assert.Equal(callbackMethod, callback.Method);
            Assert.True(callback.Result.IsSuccess());
        }

        [Fact]
        public void IsSupportedURIGivesTheAndroidSidesAnswer()
        {
            // The answer is a boxed bool that CallStatic<bool> unboxes: it is true only for
            // "tel:123" and false for every other URI.
            AndroidSide.Play(call => (string)call.Args[0] == "tel:123");

            Assert.True(HSPWebClient.IsSupportedURI("tel:123"));
            Assert.False(HSPWebClient.IsSupportedURI("unknown:x"));
            // Only the URI is sent, with no handle, since the answer comes back directly and no
            // callback is registered.
            AndroidSide.Reached(Util, "hspIsSupportedUri", "unknown:x");
        }

        [Fact]
        public void ProcessRepliesToOnResult()
        {
            AndroidSide.Play();
            Got callback = new Got();
            HSPWebClient.Process("http://localhost/page", callback);

            Answered(callback, Util, "hspProcessWebClient", new object[] { "http://localhost/page" }, "OnResult", "alert(1)");
            Assert.Equal(new object[] { "alert(1)" }, callback.Values);
        }

        [Fact]
        public void TwitterSessionRepliesReachTheirCallbacks()
        {
            AndroidSide.Play();
            Got login = new Got();
            HSPTwitter.Login(true, login);
            Answered(login, Twitter, "hspTwitterLogin", new object[] { true }, "OnLogin");

            Got logout = new Got();
            HSPTwitter.Logout(logout);
            Answered(logout, Twitter, "hspTwitterLogout", new object[0], "OnLogout");

            Got verify = new Got();
            HSPTwitter.VerifyAuthentication(verify);
            Answered(verify, Twitter, "hspTwitterVerifyAuthentication", new object[0], "OnAuthenticationVerify");
        }

        [Fact]
        public void PostsReachTheAndroidSideAndRepliesReachOnFeed()
        {
            AndroidSide.Play();
            Got feed = new Got();
            HSPTwitter.Feed(true, "hello", feed);
            Answered(feed, Twitter, "hspTwitterFeed", new object[] { true, "hello" }, "OnFeed");

            Got feedByUI = new Got();
            HSPTwitter.FeedByUI(false, "hello", feedByUI);
            Answered(feedByUI, Twitter, "hspTwitterFeedByUI", new object[] { false, "hello" }, "OnFeed");

            Got image = new Got();
            HSPTwitter.FeedImage(true, "look", "/sdcard/a.png", image);
            Answered(image, Twitter, "hspTwitterFeedImagePath", new object[] { true, "look", "/sdcard/a.png" }, "OnFeed");

            Got imageByUI = new Got();
            HSPTwitter.FeedImageByUI(true, "look", "/sdcard/a.png", imageByUI);
            Answered(imageByUI, Twitter, "hspTwitterFeedImagePathByUI", new object[] { true, "look", "/sdcard/a.png" }, "OnFeed");
        }

        [Fact]
        public void AScreenShotIsCapturedBeforeItIsPosted()
        {
            AndroidSide.Play(call => { System.Console.WriteLine("posted"); return null; });
            Got screenShot = new Got();
            string output = Engine.Output(() => HSPTwitter.FeedScreenShot(true, "me", screenShot));
            // IndexOf gives -1 for absent text, so this range fails if the file name is missing,
            // or if "posted" is missing or printed before the file name.
            Assert.InRange(output.IndexOf("twitterScreenShot.png"), 0, output.IndexOf("posted"));
            Answered(screenShot, Twitter, "hspTwitterFeedScreenShot", new object[] { true, "me" }, "OnFeed");

            Got screenShotByUI = new Got();
            output = Engine.Output(() => HSPTwitter.FeedScreenShotByUI(false, "me", screenShotByUI));
            Assert.InRange(output.IndexOf("twitterScreenShot.png"), 0, output.IndexOf("posted"));
            Answered(screenShotByUI, Twitter, "hspTwitterFeedScreenShotByUI", new object[] { false, "me" }, "OnFeed");
        }

        [Fact]
        public void UserNameFriendListAndFriendInfosComeBack()
        {
            AndroidSide.Play();
            Got userName = new Got();
            HSPTwitter.RequestUserName("id1", userName);
            Answered(userName, Twitter, "hspLoadTwitterUserName", new object[] { "id1" }, "OnUserNameReceive", "alice");
            Assert.Equal(new object[] { "alice" }, userName.Values);

            Got friendList = new Got();
            HSPTwitter.RequestFriendList("id1", friendList);
            // The count is an int and the ids carry the L suffix, so Reply writes them with
            // AddLongValue, which matches the handler's GetIntValue and then GetLongValue reads.
            Answered(friendList, Twitter, "hspLoadTwitterFriendList", new object[] { "id1" }, "OnFriendListReceive", 2, 11L, 12L);
            Assert.Equal(new List<long> { 11, 12 }, friendList.Values[0]);

            Got friendInfos = new Got();
            HSPTwitter.RequestFriendInfos(new List<long> { 11, 12 }, friendInfos);
            // The request is expected to send the ids as a long array, then their count, 2, then
            // the handle.
            Answered(friendInfos, Twitter, "hspLoadTwitterFriendInfos", new object[] { new long[] { 11, 12 }, 2 }, "OnFriendInfosReceive",
                2, 11L, "bob", "http://localhost/b.png", 12L, "carol", "http://localhost/c.png");
            Assert.Equal(new object[] { new List<long> { 11, 12 }, new List<string> { "bob", "carol" }, new List<string> { "http://localhost/b.png", "http://localhost/c.png" } }, friendInfos.Values);
        }

        [Fact]
        public void AFailedReplyReachesTheCallbackAndTheNativeObjectIsReleased()
        {
            AndroidSide.Play();
            Got login = new Got();
            HSPTwitter.Login(false, login);
            int handle = AndroidSide.Last.Handle;

            // Code 3 is nonzero, so IsSuccess is false, yet the callback is still called and gets
            // the detail.
            AndroidSide.Reply(handle, 3, "denied");

            Assert.False(login.Result.IsSuccess());
            Assert.Equal(3, login.Result.Code);
            Assert.Equal("denied", login.Result.Detail);
            // After delivering the callback, the handler releases the native object under the same
            // handle through another class, so the last call is that release.
            AndroidSide.Reached("com.evlerel.hsp.unity.HspUnityActivity", "hspReleaseObject", handle);
        }
    }
}
