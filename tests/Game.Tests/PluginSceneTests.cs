/*
 * Drives the messenger and store plugins' test screens through GUI: each test starts the named
 * scene, presses buttons by label and checks the lines the screen has shown.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class PluginSceneTests : EngineTest
	{
		/// <summary>
		/// Runs three frames after the click so the call's answer reaches GUI.shown before anything
		/// is asserted.
		/// </summary>
		static void Press(string label)
		{
			GUI.Click(label);
			Engine.RunFrames(3);
		}

		[Fact]
		public void MessengerTestScreenShowsTheAnswerOfTheCallPressed()
		{
			Host.Start("KakaoScene");
			Engine.RunFrames(2);

			Press("Kakao My Info");
			Assert.Contains(GUI.shown, line => line.StartsWith("Data  : MyInfo : ") && line.Contains("Local Tester"));
			// The screen's message goes to the friend it names.
			Press("Kakao Send Msg");
			Assert.Contains("Data  : SendMesssage : {\"status\":0}", GUI.shown);
		}

		[Fact]
		public void StoreTestScreenShowsThePurchaseAnsweredUnpaid()
		{
			Host.Start("TstoreScene");
			Engine.RunFrames(2);
			// Types the product id into text field 1; the purchase answer echoes it back in its
			// message.
			GUI.Fill(1, "product-7");
			Engine.RunFrames(1);

			Press("Purchase");

			// The unpaid answer carries code 9100, a message naming the product, and a transaction
			// line with nothing after it, since Contains needs an exact match.
			Assert.Contains("code : 9100", GUI.shown);
			Assert.Contains("message : not paid (product-7)", GUI.shown);
			Assert.Contains("txid : ", GUI.shown);
		}
	}
}
