using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class KPPlugin
{

	public enum KPBuildEnv {
	KP_BUILD_ENV_DEV		= 0,
	KP_BUILD_ENV_TEST		= 1,
	KP_BUILD_ENV_REAL		= 2,
	}

	public enum KPError
	{
		KP_ERROR_INPUT_PARAMETER = 0					// input parameter error
		, KP_ERROR_EXECUTING_OTHER_PAYMENT						// executing other payment error
		, KP_ERROR_DISABLE_PURCHASE_FOR_DEVICE					// disable purchase for device error
		, KP_ERROR_INVALID_PRODUCT_ID							// invalid ProductID error
		, KP_ERROR_TRANSACTION_START_REQUEST						// start transaction request error
		, KP_ERROR_ITEM_DIST_REQUEST						// item distribution request error
		, KP_ERROR_USER_CANCEL						// user cancel on walletjs purchase pop up
		, KP_ERROR_APP_STORE 	// app store error
		, KP_ERROR_DENY 	// PurchaseDeny by GameServer.
		, KP_ERROR_DEFERRED // iOS parental control - purchase deferred.
		, KP_ERROR_DUPLICATED		// Duplicated Purchase
	};

	public enum KPPlatformID {
		KP_PLATFORM_ID_HSP				= 1,
		KP_PLATFORM_ID_HSSDK			= 2,
		KP_PLATFORM_ID_LINE				= 3,
		KP_PLATFORM_ID_NO_SDK			= 9
	}


	public static KPPlugin _instance;

	public KPPluginController _controller;

	
	public KPCallback callback;

	public static KPPlugin instance
	{
		get	{
			// Lazily creates a single shared instance on first access, with no locking.
			if(_instance == null){
				_instance  = new KPPlugin();
			}
			return _instance;
		}
	}
	

	public KPPluginController controller
	{
		get {
			if(_controller == null){
				// Awake on the found controller sets _controller through the setter, so the return
				// below sees it; with no controller in the scene the cast yields null and Awake
				// throws.
				((KPPluginController)UnityEngine.Object.FindObjectOfType(typeof(KPPluginController))).Awake();
			}


			return _controller;
		}

		set
		{
			if (_controller == value)
				return;

			_controller = value;
		}
	}

    public interface KPCallback {
		void ProductValidationSuccess(string productInfosJSON);
		void ProductValidationFailure();
		void ProductPurchaseStart();
		void ProductPurchaseEnd();
		void ProductPurchaseSuccess(string transactionID, string receipt, string gsResponseString);
		void ProductPurchaseFailure(string transactionID, KPError error, string message);
		void ShowSuppportMailformToDrametorCompletion();
		void ShowSuppportMailformToOtherCSCompletion();
		void AskForBuyApprove(string transactionID, string receipt, string gsResponseString);
		void AskForBuyDeny(string transactionID, KPError error, string message);
	};
}





/// <summary>
/// This class is inherited from MonoBehaviour.
/// Serve as interface & callback.
/// </summary>
/// 

public class KPPluginController : MonoBehaviour {



	public KPPlugin _kPPlugin;


	public string kuronekoUnityPluginVer = "1.1.0";


	private static bool isSetAndroidPlayLicenseKey	= false;





	/// <summary>
	/// Marks the object to survive scene loads, then registers itself as the plugin's controller,
	/// so a later controller replaces an earlier one.
	/// </summary>
	public void Awake()
	{
		DontDestroyOnLoad(gameObject);
		
		if(_kPPlugin == null) {
			_kPPlugin = KPPlugin.instance;
		}
		
		_kPPlugin.controller = this;
	}

	//When before exiting the game, must call.
	private void OnDestroy()
	{
		// Only the currently registered controller clears the reference, so destroying a stale
		// duplicate leaves the active one in place.
		if(_kPPlugin != null && _kPPlugin._controller == this) {
			_kPPlugin.controller = null;
		}
	}

	/// <summary>
	/// Calls KPShutdown on quit; this relies on _androidProxyClass having been created by an
	/// earlier setup call.
	/// </summary>
	private void OnApplicationQuit()
	{
		KPShutdown();
	}

	private void Update()
	{
		
	}



	static AndroidJavaClass _androidProxyClass = null;

	private void SetAndroidProxyClass(){
		if(_androidProxyClass == null){
			_androidProxyClass = new AndroidJavaClass("com.drametor.unity.kuronekopayment.ProxyKuronekoPayment");
		}
	}

	/// <summary>
	/// The static wrappers use _androidProxyClass directly; it is only created by
	/// SetAndroidProxyClass, so they must follow SetAndroidLicenseKey, DebugStartLogging or
	/// Initialize.
	/// </summary>
	public static void KPStartup( int         buildEnv
								, string      gameID
								, int         platformID
								, string      platformVersion
								, bool        isShowDefaultIndicatorAlert
								, string      gameObject )  { _androidProxyClass.CallStatic("KPStartup", buildEnv, gameID, platformID, platformVersion, isShowDefaultIndicatorAlert, gameObject);	}
	public static void KPShutdown()                                                                         { _androidProxyClass.CallStatic("KPShutdown"); }

	public static void KPProductValidation  (string productIDs)                 { _androidProxyClass.CallStatic("KPProductValidation", productIDs); }
	public static void KPProductPurchase    (string productID, string memberID, string payload, string gsRequestString) { _androidProxyClass.CallStatic("KPProductPurchase", productID, memberID, payload, gsRequestString); }
	public static void KPShowSupportMailformToDrametorCS( string gameID, string memberID, string transactionID)                                     { _androidProxyClass.CallStatic("KPShowSupportMailformToDrametorCS",gameID, memberID, transactionID); }
	public static void KPShowSupportMailformToOtherCS( string gameID, string memberID, string transactionID, string address, string subject, string message) { _androidProxyClass.CallStatic("KPShowSupportMailformToOtherCS",gameID, memberID, transactionID, address, subject, message); }


	/*Android のみ*/
	public static void KPProductPurchase    (string productID, string memberID, string gsRequestString) { KPProductPurchase(productID, memberID, string.Empty, gsRequestString); }


	//Android play license-key setting
	public static void KPSetAndroidLicenseKey( string licenseKey )
	{	
		_androidProxyClass.CallStatic("SetPublisherPublicKeyForGoogleBilling", licenseKey);
		// Initialize refuses to start until this flag is set, so the license key must be set
		// before Initialize.
		isSetAndroidPlayLicenseKey	= true;
	}


	//For Debug printf
	public static void KPDebugStartLogging()								 { _androidProxyClass.CallStatic("StartLogging"); }

	public void SetAndroidLicenseKey(string licenseKey)
	{
		SetAndroidProxyClass();
		KPSetAndroidLicenseKey(licenseKey);
	}

	public void DebugStartLogging(){
		SetAndroidProxyClass();
		KPDebugStartLogging();
	}

	//@buildEnv				: environment type [KP_BUILD_ENV_DEV, KP_BUILD_ENV_TEST, KP_BUILD_ENV_REAL]
	//@gameID 				: gameID(Publisher platform GameCode)
	//@platformID 			: Platform ID [KP_PLATFORM_ID_HSP, KP_PLATFORM_ID_HSSDK]
	//@platformVersion 		: Platform Version
	//@callback 			: KPCallback instance.
	public void Initialize(KPPlugin.KPBuildEnv buildEnv, string gameID, KPPlugin.KPPlatformID platformID, string platformVersion, bool isShowDefaultIndicatorAlert, KPPlugin.KPCallback callback)
	{
		SetAndroidProxyClass();

		// Returns early without storing the callback, so no purchase callbacks reach the game
		// until a later Initialize succeeds.
		if(!isSetAndroidPlayLicenseKey){
			Debug.Log("Please set Android play license-key. ->SetAndroidLicenseKey().");
			return ;
		}

		// The object name is passed so the native side can reach this object through SendMessage
		// by the KP_ method names below.
		KPStartup((int)buildEnv, gameID, (int)platformID, platformVersion, isShowDefaultIndicatorAlert, gameObject.name);

		_kPPlugin.callback = callback;
	}

	// Request Product Validation to AppStore
	//
	// @param productIDs 		:Product ID list to validate. Array.
	public void ProductValidation(IList<string> productIDs)
	{
		Debug.Log("ProductValidation");
		if(productIDs == null || productIDs.Count == 0) return;

		KPProductValidation(createStringParam(productIDs));
	}

	// Request Product Purchase to AppStore
	//
	// @param productID 		:Product ID for purchase
	// @param memberID 			:Member ID
	// @param payload 			:Client Defined Payload
	// @param gsRequestString	:GS DefinedParam
	public void ProductPurchase(string productID, string memberID, string payload, string gsRequestString)
	{
		Debug.Log("ProductPurchase");
		// Product and member IDs are required; the optional values become empty strings so the
		// bridge never receives null.
		if(productID == null || memberID == null) return;
		
		if(gsRequestString == null) gsRequestString = string.Empty;
		if(payload == null) payload = string.Empty;

		KPProductPurchase(productID, memberID, payload ,gsRequestString);
	}
	// 하내꼬 고객센터에 메일 양식 표시
	//
	//@param gameID				: Game ID
	//@param memberID			: Member ID
	//@param transactionID		: Transaction ID
	public void ShowSupportMailformToDrametorCS(string gameID, string memberID, string transactionID)
	{
		Debug.Log("ShowSupportMailformToDrametorCS");
		if(gameID == null || memberID == null) return;
		if(transactionID == null) transactionID = string.Empty;
		
		KPShowSupportMailformToDrametorCS(gameID, memberID, transactionID);
	}
	// 다른 고객센터에 메일 양식 표시
	//
	//@param gameID				: Game ID
	//@param memberID			: Member ID
	//@param transactionID		: Transaction ID
	//@param address			: Mail Address
	//@param subject			: Mail Subject
	//@param message			: Mail message
	public void ShowSupportMailformToOtherCS(string gameID, string memberID, string transactionID, string address, string subject, string message)
	{
		Debug.Log("ShowSupportMailformToOtherCS");
		if(gameID == null || memberID == null) return;

		if(transactionID == null) transactionID = string.Empty;
		if(address == null) address = string.Empty;
		if(subject == null) subject = string.Empty;
		if(message == null) message = string.Empty;

		KPShowSupportMailformToOtherCS(gameID, memberID,transactionID, address, subject, message);
	}

	private string createStringParam(IList<string> parameters)
	{
		// Joins the IDs with commas and no trailing comma. Example: ["a","b","c"] gives "a,b,c".
		if(parameters == null || parameters.Count == 0) return string.Empty;

		string returnValue = string.Empty;

		for(int i = 0; i < parameters.Count; i++)  {
			returnValue += parameters[i];
			if(i + 1 != parameters.Count) {
				returnValue += ",";
			}
		}

		return returnValue;
	}


	//---------------------------------------------------------------------
	//=============================>Callback
	//---------------------------------------------------------------------

	//  Object call using SendMessage when Product validation success.
	//@param resString  : Json String
	public void KP_ProductValidation_Success(string resString ){
		Debug.Log("KP_ProductValidation_Success : " + resString);
		// Unlike the other handlers, this one does not check for a missing callback before calling
		// it.
		_kPPlugin.callback.ProductValidationSuccess(resString);

	}

	//  Object call using SendMessage when Product validation failed.
	public void KP_ProductValidation_Failure(){
		Debug.Log("KP_ProductValidation_Failure");
		if(_kPPlugin.callback == null) return;
		_kPPlugin.callback.ProductValidationFailure();
	}

	//  Object call using SendMessage when Product purchase start.
	public void KP_ProductPurchase_Start(){
		Debug.Log("KP_ProductPurchase_Start");
		if(_kPPlugin.callback == null) return;
		_kPPlugin.callback.ProductPurchaseStart();
	}

	//  Object call using SendMessage When Product purchase process is finished (regardless of whether it is successful or not).
	public void KP_ProductPurchase_End(){
		Debug.Log("KP_ProductPurchase_End");
		if(_kPPlugin.callback == null) return;
		_kPPlugin.callback.ProductPurchaseEnd();
	}

	//  Call Object SendMessage when success Product purchase.
	//@param resString		: Return string is composed of Transaction ID + "," + Receipt + "," + GSResponseString.
	public void KP_ProductPurchase_Success(string resString){
		Debug.Log("KP_ProductPurchase_Success : " + resString);
		if(_kPPlugin.callback == null) return;
		
		// Expects exactly three comma-separated fields; a comma inside the receipt or response
		// shifts the fields, and fewer than three throw IndexOutOfRangeException.
		string[] callbackParam = resString.Split(',');
		_kPPlugin.callback.ProductPurchaseSuccess(callbackParam[0], callbackParam[1], callbackParam[2]);
	}

	//  Object call using SendMessage when Product purchase failed.
	//@param resString		: Return string is composed of Transaction ID + "," + KPError + "," + Message.
	public void KP_ProductPurchase_Failure(string resString){
		Debug.Log("KP_ProductPurchase_Failure : " + resString);
		if(_kPPlugin.callback == null) return;

		string[] callbackParam = resString.Split(',');
		// The middle field must be an integer matching a KPError value; a non-numeric value throws
		// from int.Parse.
		KPPlugin.KPError errorType =  (KPPlugin.KPError)(int.Parse(callbackParam[1]));

		_kPPlugin.callback.ProductPurchaseFailure(callbackParam[0], errorType, callbackParam[2]);
	}

	//  Send message Object when Mail Form was displayed to Drametor's CS.
	public void KP_ShowSuppportMailformToDrametor_Completion(){
		Debug.Log("KP_ShowSuppportMailformToDrametor_Completion");
		if(_kPPlugin.callback == null) return;
		_kPPlugin.callback.ShowSuppportMailformToDrametorCompletion();
	}

	//  Send message Object when Mail Form was displayed to Other's CS.
	public void KP_ShowSuppportMailformToOtherCS_Completion(){
		Debug.Log("KP_ShowSuppportMailformToOtherCS_Completion");
		if(_kPPlugin.callback == null) return;
		_kPPlugin.callback.ShowSuppportMailformToOtherCSCompletion();
	}

	//  Call Object SendMessage when Approve Product purchase.
	//@param resString		: Return string is composed of Transaction ID + "," + Receipt + "," + GSResponseString.
	public void KP_AskForBuy_Approve(string resString){
		Debug.Log("KP_AskForBuy_Approve : " + resString);
		if(_kPPlugin.callback == null) return;
		
		string[] callbackParam = resString.Split(',');
		_kPPlugin.callback.AskForBuyApprove(callbackParam[0], callbackParam[1], callbackParam[2]);
	}

	//  Call Object SendMessage when Deny Product purchase.
	//@param resString		: Return string is composed of Transaction ID + "," + KPError + "," + Message.
	public void KP_AskForBuy_Deny(string resString){
		Debug.Log("KP_AskForBuy_Deny : " + resString);
		if(_kPPlugin.callback == null) return;

		string[] callbackParam = resString.Split(',');
		KPPlugin.KPError errorType =  (KPPlugin.KPError)(int.Parse(callbackParam[1]));

		_kPPlugin.callback.AskForBuyDeny(callbackParam[0], errorType, callbackParam[2]);
	}
	//---------------------------------------------------------------------
	//=============================>Callback END
	//---------------------------------------------------------------------


}
