// Stand-in for the T store in-app purchase Java bridge (kr.co.solvilor.inapp.tstore.tstoreBridge) behind AndroidTstore:
// the store's billing is not rebuilt. A purchase request is accepted and answered, as the bridge does, by a message
// to the TstoreEventListener object: always not paid.
using System.Text.Json.Nodes;
using UnityEngine;

namespace Stubs.Tstore
{
	public class TstoreBridge
	{
		const string NOT_PAID_CODE = "9100";
		static TstoreBridge s_Instance;

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void RegisterWithBridge() { s_Instance = new TstoreBridge(); AndroidJavaObject.Register("kr.co.solvilor.inapp.tstore.tstoreBridge", s_Instance); }

		public static TstoreBridge instance() { return s_Instance; }

		public bool PurchaseTIAP(string appId, string productId, string productName, string tid)
		{
			Debug.Log("[Tstore] PurchaseTIAP " + appId + " " + productId);
			JsonObject answer = new JsonObject
			{
				["api_version"] = "1",
				["identifier"] = tid,
				["method"] = "purchase",
				["result"] = new JsonObject { ["code"] = NOT_PAID_CODE, ["message"] = "not paid (" + productId + ")" },
			};
			AndroidJavaObject.UnitySendMessage("TstoreEventListener", "TstoreEvent", answer.ToJsonString());
			return true;
		}

		public void exit() { Debug.Log("[Tstore] exit"); }
	}
}
