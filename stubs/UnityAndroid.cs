// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject) and for the game's Android
// activity behind com.unity3d.player.UnityPlayer.currentActivity with its SDKs: MM billing (MM_Init,
// MM_order) and the AdsMOGO interstitial. No Java runs: billing answers unpaid on the next frame by
// sending Handler_PayFailed to the loaded objects (as the SDK does through UnitySendMessage); only a test
// may set PayAnswersPaid, which makes it send Handler_PaySucceed. Ads keep their state and print it, no
// ad is shown. Any other class, field or method throws, as a missing Java one does.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		/// <summary>For tests only: billing answers paid. Nothing in the player sets it.</summary>
		public static bool PayAnswersPaid;
		/// <summary>The AdsMOGO interstitial's state: null until initialised, then "initialised:ID", "shown", "cancelled", "removed".</summary>
		public static string InterstitialState { get; private set; }
		public static bool BillingInitialised { get; private set; }

		internal static void ResetActivity() { PayAnswersPaid = false; InterstitialState = null; BillingInitialised = false; }

		public T GetStatic<T>(string fieldName)
		{
			if (this is AndroidJavaClass && ((AndroidJavaClass)this).className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
				return (T)(object)new Activity();
			throw new Exception("java.lang.NoSuchFieldError: " + fieldName);
		}

		public virtual void Call(string methodName, params object[] args)
		{
			throw new Exception("java.lang.NoSuchMethodError: " + methodName);
		}

		class Activity : AndroidJavaObject
		{
			public override void Call(string methodName, params object[] args)
			{
				switch (methodName)
				{
					case "MM_Init":
						BillingInitialised = true;
						Console.WriteLine("[MM] billing initialised");
						break;
					case "MM_order":
						string payCode = args.Length > 0 ? (string)args[0] : "";
						bool paid = PayAnswersPaid;
						Console.WriteLine("[MM] order " + payCode + ": " + (paid ? "paid" : "not paid (no billing service)"));
						Host.later.Add(() =>
						{
							foreach (GameObject g in Host.SceneObjects())
								g.SendMessage(paid ? "Handler_PaySucceed" : "Handler_PayFailed", paid ? payCode : "no billing service");
						});
						break;
					case "initInterstitialAd": Ad("initialised:" + (args.Length > 0 ? args[0] : "")); break;
					case "showInterstitialAd": Ad("shown"); break;
					case "cancelInterstitialAd": Ad("cancelled"); break;
					case "removeInterstitial": Ad("removed"); break;
					default: base.Call(methodName, args); break;
				}
			}
			static void Ad(string state)
			{
				InterstitialState = state;
				Console.WriteLine("[AdsMOGO] interstitial " + state + " (no ad shown)");
			}
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		internal readonly string className;
		public AndroidJavaClass(string className) { this.className = className; }
	}
}
