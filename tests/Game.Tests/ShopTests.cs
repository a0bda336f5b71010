/*
 * Opens the shop from the tournament screen, with optional currency added first, and checks
 * buying, equipping, locked items and store top-ups. Rows are found by item name. Tests read each
 * row's state bits, and they read the bow's non-public aim scale and fire-effect fields by
 * reflection, so they depend on those field names. Restarts check what the data folder keeps.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class ShopTests
{
	static Launch OpenShop(int qbig = 0)
	{
		Launch game = new Launch();
		game.Run("wait 1.5", "tap btnTournament", "wait 0.2");
		if (qbig > 0) PlayMng.GetInstance.m_MyBow.addQBig(qbig);
		game.Run("tap btnShop");
		return game;
	}

	static uiShopItem Row(string name) { return GameObject.Find(name).GetComponent<uiShopItem>(); }
	static bool Has(string name, uiShopItem.ITEM_STATE bit) { return Row(name).m_Info.m_State.IsBit((uint)bit); }
	static object Field(object o, string name) { return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o); }

	[Fact]
	public void BuyingPaysAndEquipsAndTheShopStateSurvivesARestart()
	{
		Launch game = OpenShop(5000);
		cBow bow = PlayMng.GetInstance.m_MyBow;
		game.Run("tap Hunter II");
		Assert.Equal("Buy Item?", game.Show("lblMessage"));
		game.Run("tap btnYes");
		// 5000 minus the 3000 that Hunter II costs here leaves 2000.
		Assert.Equal(2000, bow.m_QBig);
		Assert.Equal("2,000", game.Show("lblShopQBig"));
		Assert.True(Has("Hunter II", uiShopItem.ITEM_STATE.eBUY) && Has("Hunter II", uiShopItem.ITEM_STATE.eEQUIP));
		Assert.False(Has("Training Bow", uiShopItem.ITEM_STATE.eEQUIP));
		// Equipping Hunter II sets the aim scale to 0.8 and shows its bow model, while the default
		// BOW model is hidden.
		Assert.Equal(0.8f, (float)Field(bow, "m_AimScale"));
		Transform player = PlayMng.GetInstance.m_MyPlayer.transform;
		Assert.True(Util.findRecursive(player, "HUNTER BOW").gameObject.activeSelf);
		Assert.False(Util.findRecursive(player, "BOW").gameObject.activeSelf);

		game.Run("tap Flame Arrow", "tap btnYes");
		// Flame Arrow takes the remaining 2000 and replaces the fire effect.
		Assert.Equal(0, bow.m_QBig);
		Assert.Equal("eff_FlameFire", Field(bow, "m_ArrowFireEffect"));
		Assert.False(Has("Training Arrow", uiShopItem.ITEM_STATE.eEQUIP));

		// Tapping an item that is already owned equips it without a prompt, bringing back the 1.0
		// aim scale.
		game.Run("tap Training Bow");
		Assert.Equal(1.0f, (float)Field(bow, "m_AimScale"));
		Assert.False(Has("Hunter II", uiShopItem.ITEM_STATE.eEQUIP));
		// Hunter II is equipped again before closing, so the restart should load it as equipped.
		game.Run("tap Hunter II", "tap btnShopClose");

		Launch again = game.Restart();
		again.Run("wait 1.5", "tap btnTournament", "wait 0.2", "tap btnShop");
		Assert.True(Has("Hunter II", uiShopItem.ITEM_STATE.eEQUIP));
		Assert.True(Has("Flame Arrow", uiShopItem.ITEM_STATE.eBUY));
		Assert.Equal(0.8f, (float)Field(PlayMng.GetInstance.m_MyBow, "m_AimScale"));
		Assert.Equal("eff_FlameFire", Field(PlayMng.GetInstance.m_MyBow, "m_ArrowFireEffect"));
		again.NoException();
	}

	[Fact]
	public void LockedItemsIgnoreTapsAndUnlockByTheirRules()
	{
		Launch game = OpenShop(100000);
		// A locked row ignores the tap: no box opens and the balance is untouched.
		game.Run("tap Salamander III");
		Assert.Equal("(not shown)", game.Show("lblMessage"));
		Assert.Equal(100000, PlayMng.GetInstance.m_MyBow.m_QBig);

		bool[] clear = PlayMng.GetInstance.m_ClearChar;
		QA_RECORD best = UIMng.GetInstance.m_scBestRecord.m_BestScore;
		string[] names = { "Salamander III", "Glacial Ice III", "Sylphid III", "Crescent III", "Solar Flare III", "Angel Wing" };
		System.Action[] steps = {
			() => clear[0] = true,
			() => { clear[1] = clear[2] = clear[3] = true; },
			() => best.m_Score = 1000,
			() => best.m_Score = 3000,
			() => best.m_Score = 5000,
			() => { for (int i = 0; i < 8; i++) clear[i] = true; },
		};
		// Each step meets exactly one item's unlock rule: first character clear, characters two to
		// four, best scores of 1000, 3000 and 5000, then all eight. Each unlock leaves every later
		// item locked.
		for (int n = 0; n < names.Length; n++)
		{
			// A frame runs before and after each change so the shop's update sees the new state.
			game.Host.Step();
			Assert.True(Has(names[n], uiShopItem.ITEM_STATE.eLOCK), names[n]);
			steps[n]();
			game.Host.Step();
			Assert.False(Has(names[n], uiShopItem.ITEM_STATE.eLOCK), names[n]);
			Assert.True(game.Printed("showToast(Unlock [" + names[n] + "])"));
			for (int m = n + 1; m < names.Length; m++) Assert.True(Has(names[m], uiShopItem.ITEM_STATE.eLOCK), names[m]);
		}
	}

	[Fact]
	public void TooLittleCurrencyOffersThePurchasePanelAndNoClosesTheBox()
	{
		Launch game = OpenShop(100);
		game.Run("tap Hunter II");
		// 100 is too little for Hunter II, so the box offers to charge currency instead.
		Assert.Equal("Charge QBig?", game.Show("lblMessage"));
		game.Run("tap btnNo");
		Assert.Equal("(not shown)", game.Show("lblMessage"));
		// No closes the box, restores the time scale and buys nothing.
		Assert.Equal(1, Time.timeScale);
		Assert.False(Has("Hunter II", uiShopItem.ITEM_STATE.eBUY));
		game.Run("tap Hunter II", "tap btnYes");
		// Yes brings the purchase panel to the centre without spending; closing it moves it back
		// to (150, 150, 0).
		Assert.Equal(Vector3.zero, UIMng.GetInstance.m_Purchase.transform.localPosition);
		Assert.Equal(100, PlayMng.GetInstance.m_MyBow.m_QBig);
		game.Run("tap btnPurchaseClose");
		Assert.Equal(new Vector3(150, 150, 0), UIMng.GetInstance.m_Purchase.transform.localPosition);
	}

	[Fact]
	public void AStorePurchaseAddsItsAmountOnlyOncePaid()
	{
		Launch game = OpenShop();
		game.Run("tap btnQBigBuy", "tap btnQBig2");
		Assert.Equal("Are you pay 9.99$ for charge 50000 Qbig?", game.Show("lblMessage"));
		game.Run("tap btnYes", "wait 1");
		Assert.True(game.Printed("[android] gp_requestPurchase(qb_50000, inapp)"));
		cBow bow = PlayMng.GetInstance.m_MyBow;
		// The store request has been sent, but nothing is added until the payment is marked.
		Assert.Equal(0, bow.m_QBig);

		Assert.True(AndroidJavaObject.Activity.MarkPaid("qb_50000"));
		Assert.Equal(50000, bow.m_QBig);
		Assert.Equal("50,000", game.Show("lblPurchaseQBig"));
		// Marking the same product paid a second time returns false and adds nothing.
		Assert.False(AndroidJavaObject.Activity.MarkPaid("qb_50000"));

		GameObject.Find("TStoreManager").SendMessage("onItemPurchaseComplete", "0900681858");
		// The T store callback raises the balance from 50000 to 60000.
		Assert.Equal(60000, bow.m_QBig);
		UIMng.GetInstance.m_scMessageBox.onItemPurchaseComplete("5000");
		// A plain amount string adds that amount, and an unknown id adds nothing.
		Assert.Equal(65000, bow.m_QBig);
		GameObject.Find("GooglePurchaseManager").SendMessage("onItemPurchaseComplete", "unknown");
		Assert.Equal(65000, bow.m_QBig);
		game.Restart();
		// The balance is saved, so a restart still shows 65000.
		Assert.Equal(65000, PlayMng.GetInstance.m_MyBow.m_QBig);
	}
}
