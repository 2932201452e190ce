using UnityEngine;
using EVDANO.Hsp;

/// <summary>
///  This class is used to expect the behavior to be starting when the user calls the URL by using.
///
/// It can call the URL by using like below.
///  - Web-Page
///  - Executable file by using apps
///  - Executable file by using script
///  - Executable file by using phone-call, SMS, E-mail, Browser, PlayStore / AppStore, GREE, etc.
/// </summary>
public class HSPWebClient
{
	public HSPWebClient() { }
	
	/// <summary>
	/// This method examines whether the process by using URL is available.
	/// </summary>
	public static bool IsSupportedURI(string url)
	{
	   // The answer comes synchronously from the native side, unlike Process, which replies
	   // through a callback.
	   return hspIsSupportedUri(url);
	}


	/// Process result events
	public interface HSPWebClientCB
	{
		void OnResult(string javaScript, HSPResult result);
	}

	/// <summary>
	/// This method invokes an URL.
	/// </summary>
	public static void Process(string url, HSPWebClientCB callback)
	{
        HSPLog.Debug("Process");
        // The handle is registered before the native call so a reply can find its callback.
        int handle = HSPCallbackHandler.RegisterCallback(callback);
        hspProcessWebClient(url, handle);
	}


    /// <summary>
    /// CallStatic&lt;bool&gt; requires the native method to return a boolean; a different return
    /// type fails at the bridge.
    /// </summary>
    private static bool hspIsSupportedUri(string url)
    {
        using (HSPAndroidManager activityClass = new HSPAndroidManager("HspUnityUtil"))
        {
            return activityClass.CallStatic<bool>("hspIsSupportedUri", new object[]{url});
        }
    }
    
	private static void hspProcessWebClient(string url, int handle) { 
		using(HSPAndroidManager activityClass = new HSPAndroidManager("HspUnityUtil"))
		{
			activityClass.CallStatic("hspProcessWebClient", new object[]{url, handle});
		}
	}
}
