/*
 * Runs the game scene inside the test process against a GameServer on a free port, advancing
 * frames by hand in RunUntil while polling the UI. A first purchase is declined and leaves gems at
 * 50. After the store is told to pay the next purchase and the server to pay as well, the same
 * button completes the purchase and adds that billing's multiplied amount.
 */
using System;
using System.Linq;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Settings
{
	// In the test process, as the host runs it: the store stand-in may only be told to pay from here.
	public class GemShopTests
	{
		[Fact]
		public void GemShopJoinsServerBillingsWithTheStoreAndOnlyAPaidPurchaseGivesGems()
		{
			using var server = Phone.NewServer();
			system.Settings.Rpc.ServerUrl = server.Url;
			new GameObject("Main Camera").AddComponent<Camera>();
			new GameObject("GameScene").AddComponent<ui.scene.GameScene>();
			// The scene is ready when the battle's zoom button exists and three billings are
			// loaded.
			RunUntil(() => Buttons().Any(b => b.name == "coregame.zoom") && system.Billing.Instance.GetAvailableBillings().Count == 3);

			ui.managers.MWindow.RubyLawka();
			RunUntil(() => Texts().Contains("+20%"));
			Assert.Equal(3, Texts().Count(t => t == "1 USD"));
			Assert.Contains("ui.lawka.hot", UnityEngine.Object.FindObjectsOfType<Image>().Select(i => i.name));
			var buy = Buttons().First(b => b.name == "splash.btn.green");
			buy.Tap();
			RunUntil(() => Texts().Contains("Purchase failed: PaymentDeclined"));
			Assert.Equal(50, Gems(server));

			StandardPurchasingModule.PayNextPurchaseForTest();
			server.PayForTest = true;
			buy.Tap();
			RunUntil(() => Texts().Contains("Purchase complete"));
			// All three lots show "1 USD", so the lotId from the last CompletePayment report is
			// what picks out the billing that was paid.
			var paid = AppMetrica.Reports.Last(r => r.Name == "CompletePayment").Parameters["lotId"];
			var billing = system.Billing.Instance.GetAvailableBillings().First(b => b.StoreId == (string) paid);
			Assert.Equal(50 + billing.ServerBilling.MultipliedAmount, Gems(server));
		}

		static Selectable[] Buttons() => UnityEngine.Object.FindObjectsOfType<Selectable>();

		static string[] Texts() => UnityEngine.Object.FindObjectsOfType<TextMeshProUGUI>().Select(t => t.text).ToArray();

		static int Gems(server.GameServer server) =>
			server.StateOf("1")["items"].AsArray.First(i => i["typeId"].AsInt == 2)["amount"].AsInt;

		static void RunUntil(Func<bool> done)
		{
			// Each pass fails after 60 s, otherwise runs frames and sleeps 16 ms, about one frame.
			for (var until = DateTime.Now.AddSeconds(60); !done(); Thread.Sleep(16)) {
				Assert.True(DateTime.Now < until, "timed out; the texts: " + string.Join(" | ", Texts()));
				Frames.Run();
			}
		}
	}
}
