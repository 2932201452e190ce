// Plays the Unity engine and the Android side around the SDK, as a game on a device would have them,
// so the SDK can be seen to run here; neither is the real one.
using System;
using EVDANO.Hsp;
using UnityEngine;

// As the engine: the objects that the SDK's components are put on; AddComponent runs their Awake.
HSPUnityPlugin.ObjectName = "HSPObject";
HSPUnityPlugin.LogLevel = LogLevelType.DEBUG;
new GameObject(HSPUnityPlugin.ObjectName).AddComponent<HSPCallbackHandler>();
KPPluginController payment = new GameObject("KPPaymentObject").AddComponent<KPPluginController>();

// As the Android side: prints each call, answers each HSP request for its handle with success,
// and answers every purchase unpaid.
AndroidJavaClass.JavaSide = (className, method, args) =>
{
    Console.WriteLine("Android side: " + className + "." + method + "(" + string.Join(", ", args) + ")");
    if (className.StartsWith("com.evlerel.hsp.unity.") && method != "hspReleaseObject")
    {
        string data = "";
        Util.StringBuilder.AddIntValue(ref data, (int)args[args.Length - 1]);
        Util.StringBuilder.AddIntValue(ref data, 0);
        Util.StringBuilder.AddStringValue(ref data, "success");
        if (method == "hspProcessWebClient")
        {
            Util.StringBuilder.AddStringValue(ref data, "window.close();");
        }
        GameObject.Find(HSPUnityPlugin.ObjectName).SendMessage("OnCallback", data);
    }
    else if (method == "KPProductPurchase")
    {
        payment.gameObject.SendMessage("KP_ProductPurchase_Start");
        payment.gameObject.SendMessage("KP_ProductPurchase_Failure", "none," + (int)KPPlugin.KPError.KP_ERROR_APP_STORE + ",unpaid");
        payment.gameObject.SendMessage("KP_ProductPurchase_End");
    }
    return null;
};

// As a game script.
HSPTwitter.Login(false, new GameCallbacks());
HSPWebClient.Process("http://localhost/event", new GameCallbacks());
// No licence key is made here, so the payment side refuses to start; the callback is never kept.
payment.Initialize(KPPlugin.KPBuildEnv.KP_BUILD_ENV_TEST, "900-1-1", KPPlugin.KPPlatformID.KP_PLATFORM_ID_HSP, HSPUnityPlugin.Version, true, null);
payment.gameObject.SendMessage("OnApplicationQuit");

/// <summary>
/// The game's callbacks: they print what they get.
/// </summary>
class GameCallbacks : HSPTwitter.HSPTwitterLoginCB, HSPWebClient.HSPWebClientCB
{
    public void OnLogin(HSPResult result)
    {
        Console.WriteLine("OnLogin: code " + result.Code + ", " + result.Detail + ", success " + result.IsSuccess());
    }

    public void OnResult(string javaScript, HSPResult result)
    {
        Console.WriteLine("OnResult: " + javaScript + ", code " + result.Code + ", success " + result.IsSuccess());
    }
}
