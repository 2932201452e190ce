/*
 * Tests the payment controller against a proxy played through AndroidSide. Calls leave as static
 * calls on the proxy class, and replies come back as SendMessage calls on the controller's object.
 * PaymentProxy answers inside the call itself, so a purchase's Start, outcome and End callbacks
 * have all arrived by the time ProductPurchase returns. Each flow test calls Started first, which
 * installs the proxy, sets the licence key, initializes with a fresh Callback and clears the
 * recorded calls.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace EVDANO.Hsp.Tests
{
    public class PaymentTests
    {
        const string Proxy = "com.drametor.unity.kuronekopayment.ProxyKuronekoPayment";
        // A key that only these tests set; no real key is made.
        const string TestLicenseKey = "test-only-not-a-license-key";

        /// <summary>
        /// Made once for the class, with AddComponent running its Awake. Its object name is what
        /// KPStartup carries and where the replies are sent.
        /// </summary>
        static readonly KPPluginController Controller = new GameObject("KPPaymentObject").AddComponent<KPPluginController>();
        /// <summary>
        /// Taken from KPStartup's sixth argument, so it stays unset until an Initialize has reached
        /// the proxy.
        /// </summary>
        static string objectName;
        /// <summary>
        /// Consumed by the next purchase, so each setting pays for exactly one.
        /// </summary>
        static bool payOnce;

        /// <summary>
        /// What the game's callback got, a line a call.
        /// </summary>
        class Callback : KPPlugin.KPCallback
        {
            public readonly List<string> Got = new List<string>();
            public void ProductValidationSuccess(string productInfosJSON) { Got.Add("ValidationSuccess " + productInfosJSON); }
            public void ProductValidationFailure() { Got.Add("ValidationFailure"); }
            public void ProductPurchaseStart() { Got.Add("Start"); }
            public void ProductPurchaseEnd() { Got.Add("End"); }
            public void ProductPurchaseSuccess(string transactionID, string receipt, string gsResponseString) { Got.Add(string.Join(" ", "Success", transactionID, receipt, gsResponseString)); }
            /// <summary>
            /// The error is joined by its enum name, so a reply that carries the error's integer
            /// shows up as, for example, KP_ERROR_APP_STORE.
            /// </summary>
            public void ProductPurchaseFailure(string transactionID, KPPlugin.KPError error, string message) { Got.Add(string.Join(" ", "Failure", transactionID, error, message)); }
            public void ShowSuppportMailformToDrametorCompletion() { Got.Add("DrametorMailform"); }
            public void ShowSuppportMailformToOtherCSCompletion() { Got.Add("OtherCSMailform"); }
            public void AskForBuyApprove(string transactionID, string receipt, string gsResponseString) { Got.Add(string.Join(" ", "Approve", transactionID, receipt, gsResponseString)); }
            public void AskForBuyDeny(string transactionID, KPPlugin.KPError error, string message) { Got.Add(string.Join(" ", "Deny", transactionID, error, message)); }
        }

        /// <summary>
        /// Plays the payment proxy: it answers each purchase unpaid, but once after PayOnce.
        /// </summary>
        static object PaymentProxy(Call call)
        {
            if (call.Method == "KPStartup")
            {
                // Index 5 is the object name, as the expected KPStartup arguments in the
                // licence-key test show.
                objectName = (string)call.Args[5];
            }
            else if (call.Method == "KPProductPurchase")
            {
                GameObject payment = GameObject.Find(objectName);
                payment.SendMessage("KP_ProductPurchase_Start");
                if (payOnce)
                {
                    payOnce = false;
                    // A success reply is one string holding the transaction, receipt and response,
                    // separated by commas.
                    payment.SendMessage("KP_ProductPurchase_Success", "txn1,receipt1,response1");
                }
                else
                {
                    // A failure reply carries the transaction, the error as its integer, and the
                    // message.
                    payment.SendMessage("KP_ProductPurchase_Failure", "txn1," + (int)KPPlugin.KPError.KP_ERROR_APP_STORE + ",unpaid");
                }
                payment.SendMessage("KP_ProductPurchase_End");
            }
            return null;
        }

        static Callback Started()
        {
            AndroidSide.Play(PaymentProxy);
            Callback callback = new Callback();
            // Without the key, Initialize is refused and nothing reaches the proxy.
            Controller.SetAndroidLicenseKey(TestLicenseKey);
            Controller.Initialize(KPPlugin.KPBuildEnv.KP_BUILD_ENV_TEST, "900-1-1", KPPlugin.KPPlatformID.KP_PLATFORM_ID_HSP, "2.34.2", true, callback);
            // Drops the key and startup calls, so each test sees only the calls it makes.
            AndroidSide.Calls.Clear();
            return callback;
        }

        static void Reached(string method, params object[] args)
        {
            AndroidSide.Reached(Proxy, method, args);
        }

        [Fact]
        public void ControllerRegistersItselfIsFoundAndShutsTheProxyDownOnQuit()
        {
            AndroidSide.Play();
            KPPluginController first = new GameObject("first").AddComponent<KPPluginController>();
            Assert.Same(first, KPPlugin.instance.controller);
            KPPluginController second = new GameObject("second").AddComponent<KPPluginController>();
            Assert.Same(second, KPPlugin.instance.controller);

            first.gameObject.SendMessage("OnDestroy");
            // Destroying a controller that is no longer current leaves the current one in place;
            // destroying the current one clears it.
            Assert.Same(second, KPPlugin.instance._controller);
            second.gameObject.SendMessage("OnDestroy");
            Assert.Null(KPPlugin.instance._controller);

            // With no controller current, the getter finds one through FindObjectOfType;
            // SendMessage("OnDestroy") only runs the method, so the objects stay findable.
            KPPluginController found = KPPlugin.instance.controller;
            Assert.NotNull(found);
            Assert.Same(UnityEngine.Object.FindObjectOfType(typeof(KPPluginController)), found);

            second.DebugStartLogging();
            Reached("StartLogging");
            second.gameObject.SendMessage("OnApplicationQuit");
            Reached("KPShutdown");
        }

        [Fact]
        public void InitializeIsRefusedWithoutTheLicenseKeyAndStartsWithIt()
        {
            // The flag is static and never cleared; clearing it here keeps this test from
            // depending on the order the tests run in.
            typeof(KPPluginController).GetField("isSetAndroidPlayLicenseKey", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            AndroidSide.Play(PaymentProxy);
            // Cleared so that the null check below shows the refused Initialize kept nothing, and
            // not a callback left over from an earlier test.
            KPPlugin.instance.callback = null;
            Callback callback = new Callback();

            string output = Engine.Output(() => Controller.Initialize(KPPlugin.KPBuildEnv.KP_BUILD_ENV_REAL, "900-1-1", KPPlugin.KPPlatformID.KP_PLATFORM_ID_HSSDK, "2.34.2", false, callback));
            Assert.Contains("Please set Android play license-key", output);
            Assert.Empty(AndroidSide.Calls);
            Assert.Null(KPPlugin.instance.callback);

            Controller.SetAndroidLicenseKey(TestLicenseKey);
            Reached("SetPublisherPublicKeyForGoogleBilling", TestLicenseKey);
            Controller.Initialize(KPPlugin.KPBuildEnv.KP_BUILD_ENV_REAL, "900-1-1", KPPlugin.KPPlatformID.KP_PLATFORM_ID_HSSDK, "2.34.2", false, callback);
            // Both enum members arrive as the integer 2, and the last argument is the controller's
            // object name.
            Reached("KPStartup", 2, "900-1-1", 2, "2.34.2", false, "KPPaymentObject");
            Assert.Same(callback, KPPlugin.instance.callback);
        }

        [Fact]
        public void ValidationJoinsTheIdsAndItsAnswersReachTheCallback()
        {
            Callback callback = Started();
            Controller.ProductValidation(new List<string>());
            Assert.Empty(AndroidSide.Calls);
            Controller.ProductValidation(new List<string> { "gem10", "gem50", "gem100" });
            // An empty id list sends nothing; otherwise the ids are joined with commas and no
            // spaces.
            Reached("KPProductValidation", "gem10,gem50,gem100");

            GameObject.Find(objectName).SendMessage("KP_ProductValidation_Success", "[{\"id\":\"gem10\"}]");
            // Validation replies go straight to the controller's object: the JSON passes through
            // unchanged, and a failure carries no value.
            GameObject.Find(objectName).SendMessage("KP_ProductValidation_Failure");
            Assert.Equal(new[] { "ValidationSuccess [{\"id\":\"gem10\"}]", "ValidationFailure" }, callback.Got);
        }

        [Fact]
        public void APurchaseIsAnsweredUnpaidUnlessATestPaysForIt()
        {
            Callback callback = Started();
            Controller.ProductPurchase(null, "member1", "load", "gs");
            Controller.ProductPurchase("gem10", null, "load", "gs");
            // A null product id or member id stops the purchase before any call is made.
            Assert.Empty(AndroidSide.Calls);

            Controller.ProductPurchase("gem10", "member1", null, null);
            // Null load and response strings are sent as empty strings.
            Reached("KPProductPurchase", "gem10", "member1", "", "");
            Assert.Equal(new[] { "Start", "Failure txn1 KP_ERROR_APP_STORE unpaid", "End" }, callback.Got);

            payOnce = true;
            callback.Got.Clear();
            Controller.ProductPurchase("gem10", "member1", "load", "gs");
            Reached("KPProductPurchase", "gem10", "member1", "load", "gs");
            Assert.Equal(new[] { "Start", "Success txn1 receipt1 response1", "End" }, callback.Got);

            callback.Got.Clear();
            // The static purchase takes no load string and sends an empty one in its place; its
            // replies still reach the callback that Started set.
            KPPluginController.KPProductPurchase("gem50", "member1", "gs");
            Reached("KPProductPurchase", "gem50", "member1", "", "gs");
            Assert.Equal(new[] { "Start", "Failure txn1 KP_ERROR_APP_STORE unpaid", "End" }, callback.Got);

            callback.Got.Clear();
            GameObject.Find(objectName).SendMessage("KP_AskForBuy_Approve", "txn2,receipt2,response2");
            // Ask-for-buy replies use the same comma-separated layouts as purchase success and
            // failure.
            GameObject.Find(objectName).SendMessage("KP_AskForBuy_Deny", "txn3," + (int)KPPlugin.KPError.KP_ERROR_DENY + ",denied");
            Assert.Equal(new[] { "Approve txn2 receipt2 response2", "Deny txn3 KP_ERROR_DENY denied" }, callback.Got);
        }

        [Fact]
        public void MailFormsReachTheProxyAndTheirCompletionsTheCallback()
        {
            Callback callback = Started();
            Controller.ShowSupportMailformToDrametorCS("900-1-1", null, "txn1");
            // A null member id stops the first mail form; a null transaction, by contrast, is sent
            // as an empty string.
            Assert.Empty(AndroidSide.Calls);
            Controller.ShowSupportMailformToDrametorCS("900-1-1", "member1", null);
            Reached("KPShowSupportMailformToDrametorCS", "900-1-1", "member1", "");
            Controller.ShowSupportMailformToOtherCS("900-1-1", "member1", null, null, null, null);
            // Each of the four null arguments is sent as an empty string.
            Reached("KPShowSupportMailformToOtherCS", "900-1-1", "member1", "", "", "", "");

            GameObject.Find(objectName).SendMessage("KP_ShowSuppportMailformToDrametor_Completion");
            // The completion messages carry no value and each maps to one of the callback's two
            // completion methods.
            GameObject.Find(objectName).SendMessage("KP_ShowSuppportMailformToOtherCS_Completion");
            Assert.Equal(new[] { "DrametorMailform", "OtherCSMailform" }, callback.Got);
        }
    }
}
