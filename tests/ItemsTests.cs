/*
 * Runs the bag, strengthen, gem, shop and stamina screens end to end. Each test enters the game
 * from a named or inline script, drives the UI through Game by clicks and sent events, and then
 * checks the labels and sprites that are drawn and the packets the client sent. Game.Sent(main,
 * sub) returns each sent payload as a dash-separated hex string. Game.Push delivers a server
 * packet partway through a test, so a test can check how an open screen reacts. All three classes
 * belong to the xUnit "engine" collection, so none of their tests runs in parallel with another.
 */
using UnityEngine;
using Xunit;

// Bag, strengthen and gems, shop and stamina, run from the start against the server stand-in.
[Collection("engine")]
public class ItemsTests
{
	/// <summary>
	/// Each prefix ends in a slash so a child name can be appended directly. Pop is built on Shop,
	/// so popup paths always resolve under the shop panel.
	/// </summary>
	const string Bag = "ANCHOR/BagPanel(Clone)/", Str = "ANCHOR/StrengthenPanel(Clone)/", Shop = "ANCHOR/ShopPanel(Clone)/",
		Pop = Shop + "PopupShopPanel(Clone)/", Tip = "ANCHOR/FloatingTipPanel(Clone)/FloatingTip";

	/// <summary>
	/// Returns the sprite name of the UISprite on the object at the path. The cell and icon checks
	/// below compare against this value.
	/// </summary>
	static string Sprite(string path) { return Game.Find(path).GetComponent<UISprite>().spriteName; }

	/// <summary>
	/// Shared setup for the bag tests: enter with the bag script and open the bag.
	/// </summary>
	static void OpenBag()
	{
		Game.EnterGame("J12-bag");
		// The one-second wait lets the bag panel open before callers click or read its cells.
		Game.Run("send ANCHOR Main_BagBt_Event", "wait 1");
	}

	[Fact]
	public void BagPagesFillFromTheBagPacketAndUsingAnItemClearsItsCell()
	{
		OpenBag();
		// Cells 0 and 1 hold items, and cell 0 shows its stack of 5. Cell 3 is blank, and cell 24,
		// the first after the 24 open cells 0–23, is locked.
		Assert.Equal("item_50005", Sprite("BagPage0/Item0"));
		Assert.Equal("5", Game.Text("BagPage0/Item0"));
		Assert.Equal("item_50011", Sprite("BagPage0/Item1"));
		Assert.Equal("icon_blank", Sprite("BagPage0/Item3"));
		Assert.Equal("icon_lock", Sprite("BagPage0/Item24"));
		// The count is used cells over open cells. It drops to 3/24 after the use below, and in
		// the unlock test it rises to 4/30.
		Assert.Equal("4/24", Game.Text(Bag + "Bag/BagInfo/BagCount"));
		Game.Run("click BagPage0/Item1");
		Assert.Equal("[e1ffff]Elixir[-]", Game.Text(Bag + "Bag/ItemInfoPanel/TipPanel_name"));
		// Selecting a cell fills the info panel with the item's name and its sell price (出售价格).
		Assert.Contains("出售价格：[ffe600]30", Game.Text(Bag + "Bag/ItemInfoPanel/Panel/TipPanel_Property"));
		Game.Run("click " + Bag + "Bag/Button/BtnUse", "wait 1");
		// Using the item sends one 15/1 request, and the cell then clears.
		Assert.Equal("00-02-00-02", Game.Sent(15, 1)[0]);
		Assert.Equal("icon_blank", Sprite("BagPage0/Item1"));
		Assert.Equal("3/24", Game.Text(Bag + "Bag/BagInfo/BagCount"));
		Game.Push("send 15 0 short:30 short:1 int:6 int:50006 byte:2 short:1 byte:3 int:0 string:\"Wanted Token\"");
		// The bag now holds only the pushed item, so a 15/0 bag packet replaces the item list
		// instead of merging into it.
		Assert.Single(MainScript.m_GameSocket.m_itemMessage.m_bagInfoNode.itemArr);
		Assert.Equal(50006, MainScript.m_GameSocket.m_itemMessage.m_bagInfoNode.GetItemInfoByPos(3).nTemplateID);
	}

	[Fact]
	public void AMoneyTypeFirstSeenAfterTheFirstMoneyPacketFloatsAsAGain()
	{
		// Builds the packets by hand: a count, then one short type and one int amount for each
		// entry.
		var money = new MoneyInfoNode();
		var c = new Cache(256);
		c.WriteShort(1); c.WriteShort(1); c.WriteInt(100);
		// The first packet sets a baseline of 100 for type 1.
		money.Read(c);
		// Clearing here keeps any floats from the baseline read out of the assertion below.
		UIGameBagHandle.FloatQueue.Clear();
		// Type 1 rises from 100 to 130, a gain of 30. Type 3 appears for the first time, so its
		// whole 40 counts as a gain.
		c.WriteShort(2); c.WriteShort(1); c.WriteInt(130); c.WriteShort(3); c.WriteInt(40);
		money.Read(c);
		// The floats appear in packet order, and type 1 is labelled as diamonds (钻石).
		Assert.Equal(new object[] { "钻石 + 30", "魔素 + 40" }, UIGameBagHandle.FloatQueue.ToArray());
		Assert.Equal(40, money.moneyMap[MoneyType.MT_CULTURE]);
	}

	[Fact]
	public void OpeningLockedSlotsCostsTheRowsPastTwentyFourAndUnlocksThem()
	{
		OpenBag();
		Game.Run("click BagPage0/Item25");
		// Clicking cell 25 in the first locked row offers to open 6 cells for 2 diamonds.
		Assert.Equal("是否花费[ffe600]2[-]钻石开启[ffe600]6个格子[-]", Game.Text("ANCHOR/ChooseTipPanel2(Clone)/ChooseTipPanel_Label"));
		Game.Run("send ANCHOR ChooseTipWindow_Yes", "wait 1");
		// After the confirm, one 15/4 request goes out. 24 + 6 = 30 open cells, so cell 29 turns
		// blank and the count reads 4/30.
		Assert.Equal("00-1A", Game.Sent(15, 4)[0]);
		Assert.Equal("icon_blank", Sprite("BagPage0/Item29"));
		Assert.Equal("4/30", Game.Text(Bag + "Bag/BagInfo/BagCount"));
	}

	[Fact]
	public void UsingAMaterialAsksForItsProductSellingAndSortingRedrawAndARefusedUseSaysWhy()
	{
		OpenBag();
		// Using the stack in cell 0 sends a 15/12 request. The stack drops from 5 to 4, and the
		// product appears in cell 2.
		Game.Run("click BagPage0/Item0", "click " + Bag + "Bag/Button/BtnUse", "wait 1");
		Assert.Equal("00-00-C3-8A", Game.Sent(15, 12)[0]);
		Assert.Equal("4", Game.Text("BagPage0/Item0"));
		Assert.Equal("item_50058", Sprite("BagPage0/Item2"));
		Game.Run("click BagPage0/Item2", "click " + Bag + "Bag/Button/BtnSell");
		// Selling asks first, naming the item and the quantity.
		Assert.Equal("是否确定要出售 Amuletx1？", Game.Text("ANCHOR/ChooseTipPanel(Clone)/ChooseTipPanel_Label"));
		Game.Run("send ANCHOR ChooseTipWindow_Yes", "wait 1");
		// Only the confirm sends the 15/2 sell request, and the sold cell then clears.
		Assert.Equal("00-03", Game.Sent(15, 2)[0]);
		Assert.Equal("icon_blank", Sprite("BagPage0/Item2"));
		Game.Run("click " + Bag + "Bag/Button/BtnSort", "wait 1");
		// Sorting moves the item_50006 item forward into cell 1.
		Assert.Equal("item_50006", Sprite("BagPage0/Item1"));
		Game.Push("send 15 1 short:4 short:1", 0.3f);
		// A 15/1 reply that refuses the use shows its reason as a floating tip, here that the
		// player's level is too low (玩家等级不够).
		Assert.Equal("玩家等级不够", Game.Text(Tip));
	}

	[Fact]
	public void TheDanGiftBoxAndNianTipsConfirmTheirCombines()
	{
		// Inline script: when the client sends 15/0, reply with a bag of three items, filling
		// cells 1 to 3.
		Game.EnterGame("on game 15 0\nsend 15 5 short:3 int:3 int:50001 byte:2 short:1 byte:2 int:0 string:Dan int:4 int:70001 byte:2 short:1 byte:3 int:0 string:Box int:5 int:50055 byte:2 short:1 byte:4 int:0 string:Nian");
		Game.Run("send ANCHOR Main_BagBt_Event", "wait 1");
		// The panel names follow the cell order, because the loop clicks Item(i+1) and then
		// tips[i]'s make button.
		string[] tips = { "PartnerDan", "GangMake", "NianBox" };
		for (int i = 0; i < 3; i++)
			Game.Run("click BagPage0/Item" + (i + 1), "click " + Bag + "Bag/Button/BtnUse", "click " + Bag + tips[i] + "(Clone)/MakeButton", "wait 0.5");
		// Exactly one combine goes out as 24/10, while the other two go out as 15/12 in click
		// order.
		Assert.Single(Game.Sent(24, 10));
		Assert.Equal(new[] { "00-00-EA-61", "00-00-C3-8A" }, Game.Sent(15, 12));
	}

	/// <summary>
	/// Shared setup for the strengthen and gem tests: enter with the strengthen script and open the
	/// fourth main-panel button.
	/// </summary>
	static void OpenStrengthen()
	{
		Game.EnterGame("J13-strengthen");
		Game.Run("click ANCHOR/MainPanel(Clone)/M_BottomRight/MainPanel_btn_4", "wait 1");
	}

	[Fact]
	public void StrengthenWindowShowsTheEquipmentAndStrengthenAndRefineRaiseIt()
	{
		OpenStrengthen();
		const string S = Str + "EquipPanel/Strengthen/";
		Assert.Equal("[ffffff]Equip 1001", Game.Text(Str + "EquipPanel/Equip/0/Label"));
		// Before any upgrade: power (威力) +60, strengthen price 170, and a refine need of 1/1.
		Assert.Equal("[ffffff]威力 [ffe600]+60", Game.Text(S + "Strengthen/CurrentStrengthenEquip/Attribute/att1"));
		Assert.Equal("[ffe600]170", Game.Text(S + "Strengthen/StrengthenPriceValue"));
		Assert.Equal("[ffe600]1/1", Game.Text(S + "Refine/LabelVale/IngotDemand"));
		// The two-second wait lets the 16/31 reply come back and redraw the window.
		Game.Run("send ANCHOR Strengthen_StrengthenBt_Event", "wait 2");
		Assert.Equal("00-00-03-E9-00-00", Game.Sent(16, 31)[0]);
		Assert.Equal("[ffffff]Equip 1001 [ffe600]+1", Game.Text(S + "Strengthen/CurrentStrengthenEquip/NameStrengthenGrade"));
		// The equipment is now +1, and the strengthen price has risen by 40, from 170 to 210.
		Assert.Equal("[ffe600]210", Game.Text(S + "Strengthen/StrengthenPriceValue"));
		Game.Run("send ANCHOR Strengthen_RefineBt_Event", "wait 4");
		// Refine sends 16/32 with the same payload as the strengthen request above.
		Assert.Equal("00-00-03-E9-00-00", Game.Sent(16, 32)[0]);
		Assert.Equal("[32b432]Equip 1001+1", Game.Text(Str + "EquipPanel/Equip/0/Label"));
		// After the refine, the name label turns colour and the need rises to 1/2 in red (ff0000).
		// The refine button also switches sprite.
		Assert.Equal("[ff0000]1/2", Game.Text(S + "Refine/LabelVale/IngotDemand"));
		Assert.Equal("btn_02", Sprite(S + "Refine/RefineButton/Background"));
	}

	[Fact]
	public void StrengthenWindowOpensWithSlotZeroEmpty()
	{
		// Inline script: the 16/29 reply carries a single piece of equipment, which lands in slot
		// 2 and leaves slot 0 empty.
		Game.EnterGame("on game 16 29\nsend 16 29 short:1 int:1003 short:2 short:0 short:1 short:0 int:0 int:0 int:0 int:0 int:0 short:0 int:0 short:0");
		Game.Run("click ANCHOR/MainPanel(Clone)/M_BottomRight/MainPanel_btn_4", "wait 1");
		// The open completes even though slot 0 is empty.
		Assert.False(Game.Handle<UIGameStrengthenHandle>().m_openWindow);	// the open ran to its end
		Assert.Equal("[ffffff]Equip 1003", Game.Text(Str + "EquipPanel/Equip/2/Label"));
	}

	[Fact]
	public void GemsGoToTheFirstEmptyHoleConvertAndComposeWithAtLeastTwo()
	{
		OpenStrengthen();
		// The mosaic tab inlays the first listed gem with a 16/34 request, and the assertion
		// checks it in hole 1.
		Game.Run("click " + Str + "ChangeButton/MosaicButton", "click " + Str + "EquipPanel/Inlay/GemMove/Item0", "wait 2");
		Assert.Equal("00-02-00-00-03-E9-00-00-00-01-00-00-9C-A5", Game.Sent(16, 34)[0]);
		Assert.Equal("gem_40101", Sprite(Str + "EquipPanel/Inlay/InlayEquip/Hole/1/icon"));
		Game.Run("click " + Str + "ChangeButton/GemCounvertButton", "click " + Str + "GemPanel/GemMove/Item0");
		// Picking a gem on the convert tab shows a cost of 300, and converting sends 16/10.
		Assert.Equal("300", Game.Text(Str + "GemPanel/GemTrans/cost"));
		Game.Run("send ANCHOR Gem_TransBt_Event", "wait 2");
		Assert.Equal("00-00-9C-A5", Game.Sent(16, 10)[0]);
		Assert.Equal("Jade 1", Game.Text(Str + "GemPanel/GemTrans/FinishConvertGem/Name"));
		Game.Run("click " + Str + "ChangeButton/GemMixButton", "click " + Str + "GemPanel/GemMove/Item1", "send ANCHOR Gem_ComposeBt_Event", "wait 0.2");
		// With one gem chosen, compose is refused by a floating tip (at least two gems needed),
		// and no 16/11 is sent.
		Assert.Equal("至少要两个宝石才能合成！", Game.Text(Tip));
		Assert.Empty(Game.Sent(16, 11));
		Game.Run("click " + Str + "GemPanel/GemMove/Item0");
		// A second gem brings up the chance of reaching level 2, here 75%.
		Assert.Equal("[ffffff]合成至 2 几率: [-]75%", Game.Text(Str + "GemPanel/GemCompose/Probability/Add1Probability"));
		Game.Run("send ANCHOR Gem_ComposeBt_Event", "wait 3");
		Assert.Equal("00-00-9C-A5-00-03-00-01", Game.Sent(16, 11)[0]);
		// After a successful compose, the first compose frame empties again.
		Assert.Equal("icon_blank", Sprite(Str + "GemPanel/GemCompose/ComproseFrame/Item0/icon"));
	}

	static void OpenShop()
	{
		Game.EnterGame("J14-shop");
		// The click on row 0's buy button opens the purchase popup, and both shop tests start from
		// it.
		Game.Run("send ANCHOR Main_ShopBt_Event", "wait 1", "click " + Shop + "ShopPanel/Move/ShopPanelItem(Clone)0/BuyBt");
	}

	[Fact]
	public void ShopListsOffersFirstAndBuyingSendsTheCountAndShowsTheDiamondsLeft()
	{
		OpenShop();
		// Opening the shop sends one 17/2 list request.
		Assert.Equal("01", Game.Sent(17, 2)[0]);
		Assert.Equal("[e1ffff]Potion[-]", Game.Text(Shop + "ShopPanel/Move/ShopPanelItem(Clone)0/Name"));
		Assert.Equal("24", Game.Text(Shop + "ShopPanel/Move/ShopPanelItem(Clone)0/Price"));
		Assert.Equal("10", Game.Text(Shop + "ShopPanel/Move/ShopPanelItem(Clone)1/Price"));
		Assert.Equal(10, MainScript.GetDataBase.item[50005].m_nBuyp);   // the offer's price is the shop's own, not the item table's
		// A second list replaces the rows rather than adding to them.
		Game.Push("send 17 2 short:2 int:50011 byte:100 short:10 string:\"Elixir\" int:50005 byte:80 short:30 string:\"Potion\"");
		// Only the two rows from the new list remain under Move.
		Assert.Equal(2, Game.Find(Shop + "ShopPanel/Move").transform.childCount);
		Game.Run("click " + Pop + "Button/AddBt");
		// AddBt raises the count from 1 to 2, so the total is 2 × 24 = 48.
		Assert.Equal("48", Game.Text(Pop + "PopupShop/AllPrice"));
		Game.Run("click " + Pop + "Button/SureBuyBt", "wait 1");
		// The buy request carries the count, and the gold label then shows the diamonds left.
		Assert.Equal("00-00-C3-55-00-02", Game.Sent(17, 0)[0]);
		Assert.Equal("52", Game.Text(Shop + "GoldCount"));
	}

	[Fact]
	public void AskingForMoreThanTheDiamondsPayForOpensTopUpAndKeepsTheCount()
	{
		OpenShop();
		// The count starts at 1, so three clicks bring it to 4 with no top-up panel open.
		for (int i = 0; i < 3; i++) Game.Run("click " + Pop + "Button/AddBt");
		Assert.Equal("4", Game.Text(Pop + "PopupShop/NCount"));
		Assert.Null(Game.Find("ANCHOR/ChosePayPanel(Clone)"));
		Game.Run("click " + Pop + "Button/AddBt", "wait 0.2");
		// A fourth click would cost more than the diamonds cover, so the count stays at 4 and the
		// top-up panel opens instead.
		Assert.Equal("4", Game.Text(Pop + "PopupShop/NCount"));
		Assert.NotNull(Game.Find("ANCHOR/ChosePayPanel(Clone)"));
	}

	[Fact]
	public void BuyingStaminaAsksTheTierPriceSendsAndShowsTheStaminaAndIsRefusedWithoutDiamonds()
	{
		Game.EnterGame("J14-shop");
		Game.Handle<InstanceUI>().OpenWnd(); // what the scene's portal (ChangeScene) does
		Game.Run("click ANCHOR/InstanceSelectPanel(Clone)/BuyTiLiBtn");
		// The prompt quotes the tier: spend 20 diamonds for 120 stamina.
		Assert.Equal("花费20钻购买120点体力？", Game.Text("ANCHOR/PromptPanel(Clone)/PromptPanel/Label"));
		Game.Run("click ANCHOR/PromptPanel(Clone)/PromptPanel/OkButton", "wait 1");
		Assert.Single(Game.Sent(17, 3));
		// The OK button sends one 17/3 request, and stamina then reads 120/120.
		Assert.Equal("120/120", Game.Text("ANCHOR/InstanceSelectPanel(Clone)/TiLiLabel"));
		// This packet uses the same count/type/amount layout as the MoneyInfoNode test and sets
		// type 1, diamonds, to 10. That is below the tier's 20, so the next attempt is refused
		// with a prompt to top up.
		Game.Push("send 15 7 short:1 short:1 int:10");
		Game.Run("click ANCHOR/InstanceSelectPanel(Clone)/BuyTiLiBtn");
		Assert.Equal("钻石不足，无法购买！充值可获得更多钻石！", Game.Text("ANCHOR/PromptPanel(Clone)/PromptPanel/Label"));
	}
}
