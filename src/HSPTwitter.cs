/*
 * Exposes Twitter actions as static methods that forward to a Java class through
 * HSPAndroidManager. Each public method logs through HSPLog.Debug, which prints only at DEBUG
 * level. It then registers its callback object with HSPCallbackHandler to get an int handle and
 * passes its arguments plus that handle to a private helper. Each helper opens an
 * HSPAndroidManager for "HspUnityTwitter", calls the static Java method of the same name with the
 * arguments in order, and disposes the manager when its using block ends. Nothing is returned to
 * the caller; the handle is the only callback-related value sent to Java.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using EVDANO.Hsp;

/// <summary>
///  This class manages procedure about the function release of Twitter and returns the result value of operation.
/// @image html HSP_PlatformFunction_Twitter.png
/// </summary>
public class HSPTwitter
{

	/// <summary>
	/// Holds no state; every operation is static, so no instance is needed to use it.
	/// </summary>
	public HSPTwitter() { }

    
    /// Login result events
	public interface HSPTwitterLoginCB
    {
        /// <summary>
        /// Carries the login outcome; each callback interface below follows the same one-method
        /// pattern.
        /// </summary>
        void OnLogin(HSPResult result);
    }
    
    /// If it is already logined, the authorization page is loaded immediately, if it is logout it is not loaded.
    [System.Obsolete("Login() is deprecated.", false)]
    public static void Login(bool force, HSPTwitterLoginCB callback)
    {
        HSPLog.Debug("Twitter login");
        // The handle has to exist before the native call, because it is part of the argument list
        // sent to Java.
        int handle = HSPCallbackHandler.RegisterCallback(callback);
        // force is passed through unchanged as the first Java argument.
        hspTwitterLogin(force, handle);
    }


 	/// Logout result evetns
	public interface HSPTwitterLogoutCB
	{
		void OnLogout(HSPResult result);
	}
	
	
	/// Delete OAuth certification and delete authorization for applicaion.
	/// Clear cache data and session of the webview for twitter user to use other account in certification web page.
	/// Please be careful that other stored data not removed.
	[System.Obsolete("Logout() is deprecated.", false)]
	public static void Logout(HSPTwitterLogoutCB callback)
	{
		// Like every entry point here, this line prints only when LogLevel is DEBUG.
		HSPLog.Debug("Twitter logout");
        int handle = HSPCallbackHandler.RegisterCallback(callback);
        hspTwitterLogout(handle);
	}

	/// ResultEvent for authorization process
	public interface HSPTwitterVerifyAuthenticationCB
	{
		void OnAuthenticationVerify(HSPResult result);
	}


    /// Input authorization process
    [System.Obsolete("VerifyAuthentication() is deprecated.", false)]
    public static void VerifyAuthentication(HSPTwitterVerifyAuthenticationCB callback)
    {
        HSPLog.Debug("Verify twitter authentication");
        int handle = HSPCallbackHandler.RegisterCallback(callback);
        hspTwitterVerifyAuthentication(handle);
    }

	/// Tweet result events
	public interface HSPTwitterFeedCB
	{
		/// <summary>
		/// Callback for text feeds; the screenshot, image and UI variants declare their own
		/// interfaces with the same OnFeed signature.
		/// </summary>
		void OnFeed(HSPResult result);
	}

    /// Post the Tweet. Text
 	[System.Obsolete("Feed() is deprecated.", false)]
	public static void Feed(bool doAuthentication, string message, HSPTwitterFeedCB callback)
    {
        HSPLog.Debug("Twitter feed");
        int handle = HSPCallbackHandler.RegisterCallback(callback);
        hspTwitterFeed(doAuthentication, message, handle);
    }

	/// Tweet result events
	public interface HSPTwitterFeedScreenShotCB
	{
		void OnFeed(HSPResult result);
	}

    /// Tweet the Screenshot
	[System.Obsolete("FeedScreenShot() is deprecated.", false)]
	public static void FeedScreenShot(bool doAuthentication, string message, HSPTwitterFeedScreenShotCB callback)
    {
		// Asks Unity to capture the screen under the name "twitterScreenShot.png" before the
		// native call; that file name is not among the arguments sent to Java.
		Application.CaptureScreenshot ("twitterScreenShot.png");
        HSPLog.Debug("Twitter feed screenshot");
        int handle = HSPCallbackHandler.RegisterCallback(callback);
        hspTwitterFeedScreenShot(doAuthentication, message, handle);
    }

	/// Tweet the images
	public interface HSPTwitterFeedImageCB
	{
		void OnFeed(HSPResult result);
	}
	
	/// Tweet the images
	[System.Obsolete("FeedImage() is deprecated.", false)]
	public static void FeedImage(bool doAuthentication, string message, string imagePath, HSPTwitterFeedScreenShotCB callback)
	{
		HSPLog.Debug("Twitter feed image");
		// The parameter type is HSPTwitterFeedScreenShotCB, not HSPTwitterFeedImageCB, so callers
		// pass an object implementing the screenshot interface.
		int handle = HSPCallbackHandler.RegisterCallback(callback);
		// imagePath goes to Java as given; nothing here checks that the file exists.
		hspTwitterFeedImagePath(doAuthentication, message, imagePath, handle);
	}

	/// Publish feed result events
	public interface HSPTwitterFeedByUICB
	{
		void OnFeed(HSPResult result);
	}

    /// With Twitter app’s feed popup
    [System.Obsolete("FeedByUI() is deprecated.", false)]
    public static void FeedByUI(bool doAuthentication, string message, HSPTwitterFeedByUICB callback)
    {
        HSPLog.Debug("Twitter feed by UI");
        int handle = HSPCallbackHandler.RegisterCallback(callback);
        hspTwitterFeedByUI(doAuthentication, message, handle);
    }
    
    
    /// With Twitter app’s feed popup
	/// Tweet result events
	public interface HSPTwitterFeedScreenShotByUICB
	{
        void OnFeed(HSPResult result);
    }
    
    
    /// Publish Tweet for screenshot and deliver success status.
    [System.Obsolete("FeedScreenShotByUI() is deprecated.", false)]
    public static void FeedScreenShotByUI(bool doAuthentication, string message,  HSPTwitterFeedScreenShotByUICB callback)
    {
        // Same fixed-name screen capture as FeedScreenShot, done before the native call.
        Application.CaptureScreenshot("twitterScreenShot.png");
        HSPLog.Debug("Twitter feed screenshot by UI");
        int handle = HSPCallbackHandler.RegisterCallback(callback);
        hspTwitterFeedScreenShotByUI(doAuthentication, message, handle);
    }
    
    
	/// Tweet the images with twitter app feed popup
	public interface HSPTwitterFeedImageByUICB
	{
		void OnFeed(HSPResult result);
	}
	
	/// Tweet the images with twitter app feed popup
	[System.Obsolete("FeedImageByUI() is deprecated.", false)]
	public static void FeedImageByUI(bool doAuthentication, string message, string imagePath, HSPTwitterFeedScreenShotByUICB callback)
	{
		
		HSPLog.Debug("Twitter feed image by UI");
		// Registers an HSPTwitterFeedScreenShotCB here too, matching the parameter type above.
		int handle = HSPCallbackHandler.RegisterCallback(callback);
		hspTwitterFeedImagePathByUI(doAuthentication, message, imagePath, handle);
	}

	/// User name result events
	public interface HSPTwitterRequestUserNameCB
	{
		/// <summary>
		/// Receives the user name string together with the result.
		/// </summary>
		void OnUserNameReceive(string name, HSPResult result);
	}

    /// Request user-name from the twitter server
    [System.Obsolete("RequestUserName() is deprecated.", false)]
    public static void RequestUserName(string idCode, HSPTwitterRequestUserNameCB callback)
    {
        HSPLog.Debug("Request twitter user name");
        int handle = HSPCallbackHandler.RegisterCallback(callback);
        hspLoadTwitterUserName(idCode, handle);
    }
    

	/// Friend list result events
	public interface HSPTwitterRequestFriendListCB
	{
		/// <summary>
		/// Friend IDs arrive as a list of longs.
		/// </summary>
		void OnFriendListReceive(List<long> friendIds, HSPResult result);
	}

    /// Request Friend-List from the twitter server
    [System.Obsolete("RequestFriendList() is deprecated.", false)]
    public static void RequestFriendList(string idCode, HSPTwitterRequestFriendListCB callback)
    {
        HSPLog.Debug("Request twitter friend list");
        int handle = HSPCallbackHandler.RegisterCallback(callback);
        hspLoadTwitterFriendList(idCode, handle);
    }
    

	/// Friend information result events
	public interface HSPTwitterRequestFriendInfosCB
	{
		/// <summary>
		/// The three lists are delivered side by side, one for IDs, one for names and one for image
		/// URLs.
		/// </summary>
		void OnFriendInfosReceive(List<long> idArray, List<string> nameArray, List<string> imageUrlArray, HSPResult result);
	}

    /// Request token friend information
    [System.Obsolete("RequestFriendInfos() is deprecated.", false)]
    public static void RequestFriendInfos(List<long> idCodes, HSPTwitterRequestFriendInfosCB callback)
    {
        HSPLog.Debug("Request twitter friend infos");
        // The callback is registered before idCodes is read, so a null list throws
        // NullReferenceException only after registration.
        int handle = HSPCallbackHandler.RegisterCallback(callback);

        // Copies the list into a long[] because the Java call takes an array and an explicit
        // count; for [10, 20] it sends {10, 20} and 2.
        long[] idCodesArray = new long[idCodes.Count];
        int i = 0;
        foreach(long item in idCodes) {
                idCodesArray[i] = item;
                i++;
        }
        hspLoadTwitterFriendInfos(idCodesArray, idCodesArray.Length, handle);
    }

    
	/// <summary>
	/// A new HSPAndroidManager is created for every call and disposed by the using block right
	/// after CallStatic.
	/// </summary>
	private static void hspTwitterLogin(bool force, int handle) {
		using (HSPAndroidManager activityClass = new HSPAndroidManager("HspUnityTwitter"))
		{
			// The argument order must match the Java method's parameters: force first, then the
			// handle.
			activityClass.CallStatic("hspTwitterLogin", new object[]{force, handle});
		}
	}
	private static void hspTwitterLogout(int handle) {
		using (HSPAndroidManager activityClass = new HSPAndroidManager("HspUnityTwitter"))
		{
			activityClass.CallStatic("hspTwitterLogout", new object[]{handle});
		}
	}
	private static void hspTwitterVerifyAuthentication(int handle) {
		using (HSPAndroidManager activityClass = new HSPAndroidManager("HspUnityTwitter"))
		{
			activityClass.CallStatic("hspTwitterVerifyAuthentication", new object[]{handle});
		}
	}
	private static void hspTwitterFeed(bool doAuthentication, string message, int handle) {
		using (HSPAndroidManager activityClass = new HSPAndroidManager("HspUnityTwitter"))
		{
			activityClass.CallStatic("hspTwitterFeed", new object[]{doAuthentication, message, handle});
		}
	}
	private static void hspTwitterFeedScreenShot(bool doAuthentication, string message, int handle) {
		using (HSPAndroidManager activityClass = new HSPAndroidManager("HspUnityTwitter"))
		{
			activityClass.CallStatic("hspTwitterFeedScreenShot", new object[]{doAuthentication, message, handle});
		}
	}
	private static void hspTwitterFeedImagePath(bool doAuthentication, string message, string imagePath, int handle) {
		using (HSPAndroidManager activityClass = new HSPAndroidManager("HspUnityTwitter"))
		{
			// Four arguments in this order: doAuthentication, message, imagePath, handle.
			activityClass.CallStatic("hspTwitterFeedImagePath", new object[]{doAuthentication, message, imagePath, handle});
		}
	}
	private static void hspTwitterFeedByUI(bool doAuthentication, string message, int handle) {
		using (HSPAndroidManager activityClass = new HSPAndroidManager("HspUnityTwitter"))
		{
			activityClass.CallStatic("hspTwitterFeedByUI", new object[]{doAuthentication, message, handle});
		}
	}
	private static void hspTwitterFeedScreenShotByUI(bool doAuthentication, string message, int handle) {
		using (HSPAndroidManager activityClass = new HSPAndroidManager("HspUnityTwitter"))
		{
			activityClass.CallStatic("hspTwitterFeedScreenShotByUI", new object[]{doAuthentication, message, handle});
		}
	}
	private static void hspTwitterFeedImagePathByUI(bool doAuthentication, string message, string imagePath, int handle) {
		using (HSPAndroidManager activityClass = new HSPAndroidManager("HspUnityTwitter"))
		{
			activityClass.CallStatic("hspTwitterFeedImagePathByUI", new object[]{doAuthentication, message, imagePath, handle});
		}
	}
	private static void hspLoadTwitterUserName(string idCode, int handle) {
		using (HSPAndroidManager activityClass = new HSPAndroidManager("HspUnityTwitter"))
		{
			activityClass.CallStatic("hspLoadTwitterUserName", new object[]{idCode, handle});
		}
	}
	private static void hspLoadTwitterFriendList(string idCode, int handle) {
		using (HSPAndroidManager activityClass = new HSPAndroidManager("HspUnityTwitter"))
		{
			activityClass.CallStatic("hspLoadTwitterFriendList", new object[]{idCode, handle});
		}
	}
	/// <summary>
	/// count comes from idCodesArray.Length in RequestFriendInfos, so it always equals the array's
	/// length.
	/// </summary>
	private static void hspLoadTwitterFriendInfos(long[] idCodes, int count, int handle) {
		using (HSPAndroidManager activityClass = new HSPAndroidManager("HspUnityTwitter"))
		{
			activityClass.CallStatic("hspLoadTwitterFriendInfos", new object[]{idCodes, count, handle});
		}
	}
}
