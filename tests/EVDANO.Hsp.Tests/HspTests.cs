using System.Collections.Generic;
using Xunit;

namespace EVDANO.Hsp.Tests
{
    public class HspTests
    {
        const string Util = "com.evlerel.hsp.unity.HspUnityUtil";
        const string Twitter = "com.evlerel.hsp.unity.HspUnityTwitter";

        /// <summary>
        /// What a callback got: the method, its values and the result.
        /// </summary>
        class Got
        {
            public string Method;
            public object[] Values;
            public HSPResult Result;

            protected void Take(string method, HSPResult result, params object[] values)
            {
                Method = method;
                Result = result;
                Values = values;
            }
        }

        class WebClientCB : Got, HSPWebClient.HSPWebClientCB { public void OnResult(string javaScript, HSPResult result) { Take("OnResult", result, javaScript); } }
        class LoginCB : Got, HSPTwitter.HSPTwitterLoginCB { public void OnLogin(HSPResult result) { Take("OnLogin", result); } }
        class LogoutCB : Got, HSPTwitter.HSPTwitterLogoutCB { public void OnLogout(HSPResult result) { Take("OnLogout", result); } }
        class VerifyCB : Got, HSPTwitter.HSPTwitterVerifyAuthenticationCB { public void OnAuthenticationVerify(HSPResult result) { Take("OnAuthenticationVerify", result); } }
        class FeedCB : Got, HSPTwitter.HSPTwitterFeedCB { public void OnFeed(HSPResult result) { Take("OnFeed", result); } }
        class ScreenShotCB : Got, HSPTwitter.HSPTwitterFeedScreenShotCB { public void OnFeed(HSPResult result) { Take("OnFeed", result); } }
        class FeedByUICB : Got, HSPTwitter.HSPTwitterFeedByUICB { public void OnFeed(HSPResult result) { Take("OnFeed", result); } }
        class ScreenShotByUICB : Got, HSPTwitter.HSPTwitterFeedScreenShotByUICB { public void OnFeed(HSPResult result) { Take("OnFeed", result); } }
        class UserNameCB : Got, HSPTwitter.HSPTwitterRequestUserNameCB { public void OnUserNameReceive(string name, HSPResult result) { Take("OnUserNameReceive", result, name); } }
        class FriendListCB : Got, HSPTwitter.HSPTwitterRequestFriendListCB { public void OnFriendListReceive(List<long> friendIds, HSPResult result) { Take("OnFriendListReceive", result, friendIds); } }
        class FriendInfosCB : Got, HSPTwitter.HSPTwitterRequestFriendInfosCB { public void OnFriendInfosReceive(List<long> idArray, List<string> nameArray, List<string> imageUrlArray, HSPResult result) { Take("OnFriendInfosReceive", result, idArray, nameArray, imageUrlArray); } }

        /// <summary>
        /// Checks the call that reached the Android side, replies success to its handle and
        /// checks that the callback got the reply.
        /// </summary>
        static void Answered(Got callback, string className, string method, object[] args, string callbackMethod, params object[] values)
        {
            int handle = AndroidSide.Last.Handle;
            Reached(className, method, [.. args, handle]);
            AndroidSide.Reply(handle, 0, "ok", values);
            Assert.Equal(callbackMethod, callback.Method);
            Assert.True(callback.Result.IsSuccess());
        }

        static void Reached(string className, string method, params object[] args)
        {
            Assert.Equal(className, AndroidSide.Last.ClassName);
            Assert.Equal(method, AndroidSide.Last.Method);
            Assert.Equal(args, AndroidSide.Last.Args);
        }

        [Fact]
        public void IsSupportedURIGivesTheAndroidSidesAnswer()
        {
            AndroidSide.Play(call => (string)call.Args[0] == "tel:123");

            Assert.True(HSPWebClient.IsSupportedURI("tel:123"));
            Assert.False(HSPWebClient.IsSupportedURI("unknown:x"));
            Reached(Util, "hspIsSupportedUri", "unknown:x");
        }

        [Fact]
        public void ProcessRepliesToOnResult()
        {
            AndroidSide.Play();
            WebClientCB callback = new WebClientCB();
            HSPWebClient.Process("http://localhost/page", callback);

            Answered(callback, Util, "hspProcessWebClient", new object[] { "http://localhost/page" }, "OnResult", "alert(1)");
            Assert.Equal(new object[] { "alert(1)" }, callback.Values);
        }

        [Fact]
        public void TwitterSessionRepliesReachTheirCallbacks()
        {
            AndroidSide.Play();
            LoginCB login = new LoginCB();
            HSPTwitter.Login(true, login);
            Answered(login, Twitter, "hspTwitterLogin", new object[] { true }, "OnLogin");

            LogoutCB logout = new LogoutCB();
            HSPTwitter.Logout(logout);
            Answered(logout, Twitter, "hspTwitterLogout", new object[0], "OnLogout");

            VerifyCB verify = new VerifyCB();
            HSPTwitter.VerifyAuthentication(verify);
            Answered(verify, Twitter, "hspTwitterVerifyAuthentication", new object[0], "OnAuthenticationVerify");
        }

        [Fact]
        public void PostsReachTheAndroidSideAndRepliesReachOnFeed()
        {
            AndroidSide.Play();
            FeedCB feed = new FeedCB();
            HSPTwitter.Feed(true, "hello", feed);
            Answered(feed, Twitter, "hspTwitterFeed", new object[] { true, "hello" }, "OnFeed");

            FeedByUICB feedByUI = new FeedByUICB();
            HSPTwitter.FeedByUI(false, "hello", feedByUI);
            Answered(feedByUI, Twitter, "hspTwitterFeedByUI", new object[] { false, "hello" }, "OnFeed");

            ScreenShotCB image = new ScreenShotCB();
            HSPTwitter.FeedImage(true, "look", "/sdcard/a.png", image);
            Answered(image, Twitter, "hspTwitterFeedImagePath", new object[] { true, "look", "/sdcard/a.png" }, "OnFeed");

            ScreenShotByUICB imageByUI = new ScreenShotByUICB();
            HSPTwitter.FeedImageByUI(true, "look", "/sdcard/a.png", imageByUI);
            Answered(imageByUI, Twitter, "hspTwitterFeedImagePathByUI", new object[] { true, "look", "/sdcard/a.png" }, "OnFeed");
        }

        [Fact]
        public void AScreenShotIsCapturedBeforeItIsPosted()
        {
            AndroidSide.Play(call => { System.Console.WriteLine("posted"); return null; });
            ScreenShotCB screenShot = new ScreenShotCB();
            string output = Engine.Output(() => HSPTwitter.FeedScreenShot(true, "me", screenShot));
            Assert.InRange(output.IndexOf("twitterScreenShot.png"), 0, output.IndexOf("posted"));
            Answered(screenShot, Twitter, "hspTwitterFeedScreenShot", new object[] { true, "me" }, "OnFeed");

            ScreenShotByUICB screenShotByUI = new ScreenShotByUICB();
            output = Engine.Output(() => HSPTwitter.FeedScreenShotByUI(false, "me", screenShotByUI));
            Assert.InRange(output.IndexOf("twitterScreenShot.png"), 0, output.IndexOf("posted"));
            Answered(screenShotByUI, Twitter, "hspTwitterFeedScreenShotByUI", new object[] { false, "me" }, "OnFeed");
        }

        [Fact]
        public void UserNameFriendListAndFriendInfosComeBack()
        {
            AndroidSide.Play();
            UserNameCB userName = new UserNameCB();
            HSPTwitter.RequestUserName("id1", userName);
            Answered(userName, Twitter, "hspLoadTwitterUserName", new object[] { "id1" }, "OnUserNameReceive", "alice");
            Assert.Equal(new object[] { "alice" }, userName.Values);

            FriendListCB friendList = new FriendListCB();
            HSPTwitter.RequestFriendList("id1", friendList);
            Answered(friendList, Twitter, "hspLoadTwitterFriendList", new object[] { "id1" }, "OnFriendListReceive", 2, 11L, 12L);
            Assert.Equal(new List<long> { 11, 12 }, friendList.Values[0]);

            FriendInfosCB friendInfos = new FriendInfosCB();
            HSPTwitter.RequestFriendInfos(new List<long> { 11, 12 }, friendInfos);
            Answered(friendInfos, Twitter, "hspLoadTwitterFriendInfos", new object[] { new long[] { 11, 12 }, 2 }, "OnFriendInfosReceive",
                2, 11L, "bob", "http://localhost/b.png", 12L, "carol", "http://localhost/c.png");
            Assert.Equal(new object[] { new List<long> { 11, 12 }, new List<string> { "bob", "carol" }, new List<string> { "http://localhost/b.png", "http://localhost/c.png" } }, friendInfos.Values);
        }

        [Fact]
        public void AFailedReplyReachesTheCallbackAndTheNativeObjectIsReleased()
        {
            AndroidSide.Play();
            LoginCB login = new LoginCB();
            HSPTwitter.Login(false, login);
            int handle = AndroidSide.Last.Handle;

            AndroidSide.Reply(handle, 3, "denied");

            Assert.False(login.Result.IsSuccess());
            Assert.Equal(3, login.Result.Code);
            Assert.Equal("denied", login.Result.Detail);
            Reached("com.evlerel.hsp.unity.HspUnityActivity", "hspReleaseObject", handle);
        }
    }
}
