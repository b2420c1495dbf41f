/*
 * Checks three town panels against canned replies: the black market, the character card and the
 * friend list. The market test buys cell 0, then sells from the pop menu and checks the sell
 * request. The card test sets level and exp before each OpenPanel, then checks that the settings
 * report panel uses the core connect panel. The friend test reaches the friend panel through the
 * achievements' type 34 quest and opens one friend's gear.
 */
using UnityEngine;

public class MarketProfileTests
{
	[Fact]
	public void BuyingAGoodShowsItAndSellingSendsItsSlot()
	{
		TestGame.Boot();
		TestGame.Load("GAME_MAIN");
		TestGame.Click("MainScene/Button_BlackMarket");
		// The wait ends once a sixth cell, named 5, exists.
		TestGame.RunUntil(() => Engine.Find("MainScene/BlackMarketPanel/Grid/5") != null);
		Assert.Equal("青龙偃月刀", TestGame.Find("MainScene/BlackMarketPanel/Grid/3/Name").GetComponent<UILabel>().text);
		// Cell 2 is already sold in the reply, so its price shows the sold text.
		Assert.Equal(KMulLanguage.sGetText("S_BLACK_MARKET_SOLD"), TestGame.Find("MainScene/BlackMarketPanel/Grid/2/Price").GetComponent<UILabel>().text);

		// Buying cell 0 leaves 4500 money, shows the good in the pop menu and marks the cell sold.
		TestGame.Click("MainScene/BlackMarketPanel/Grid/0");
		KEquipDescPopMenu menu = TestGame.Find("MainScene/BlackMarketPanel/EquipDescPopMenu").GetComponent<KEquipDescPopMenu>();
		TestGame.RunUntil(() => menu.gameObject.activeSelf);
		Assert.Equal("布靴", menu.mLabel_BaseInfo.text);
		Assert.Equal("equip_3", menu.mIcon.mSprite.spriteName);
		Assert.Equal("4500", TestGame.Find("MainScene/BlackMarketPanel/Label_Money").GetComponent<UILabel>().text);
		Assert.Equal(KMulLanguage.sGetText("S_BLACK_MARKET_SOLD"), TestGame.Find("MainScene/BlackMarketPanel/Grid/0/Price").GetComponent<UILabel>().text);

		TestGame.Click("MainScene/BlackMarketPanel/EquipDescPopMenu/Button_Sell");
		GameObject dialog = TestGame.Find("KCoreManager/ConnectPanel/SimpleMessageDialog");
		TestGame.RunUntil(() => dialog.activeSelf);
		// The sell hint is filled with 400 and the money name.
		Assert.Equal(KMulLanguage.sGetText("M_BLACK_MARKET_SELLED_ITEM_HINT", "400", KGameDefine.MONEY_NAME), dialog.transform.FindChild("Label").GetComponent<UILabel>().text);
		// The sell request carries the item's slot, 12, in slot_at.
		Assert.Contains("\"slot_at\":12", menu.GNID_Sell());
	}

	[Fact]
	public void CardShowsExpBelowTheMaxLevelAndTheNoticeAtIt()
	{
		TestGame.Load("GAME_MAIN");
		KCharBaseInfoPanel card = TestGame.Find("MainScene/CharBaseInfoPanel").GetComponent<KCharBaseInfoPanel>();
		ValvaVio_Caches.sCharData.mLevel = 70;
		ValvaVio_Caches.sCharData.mExp = 30;
		card.OpenPanel();
		// Below the top level the line ends with the exp color, the current exp and the exp needed
		// for level 70.
		Assert.EndsWith(":" + KGameDefine.LABEL_COLOR_EXP + "30/" + KGameData.sGetLevelUpExp(70), card.infoLabel.text);
		ValvaVio_Caches.sCharData.mLevel = 99;
		card.OpenPanel();
		// At level 99 the card shows the max-level notice instead.
		Assert.EndsWith(KMulLanguage.sGetText("S_NOTICE_MAX_LEVEL") + "!", card.infoLabel.text);

		TestGame.Click("MainScene/CharBaseInfoPanel/Frame/Button_Setting");
		KSettingPanel setting = card.GetComponentInChildren<KSettingPanel>();
		// The settings report panel reuses the core connect panel, not one of its own.
		Assert.Same(KCoreManager.inst.mConnectPanel, setting.mReportPanel.mConnectPanel);
	}

	[Fact]
	public void FriendListFillsCellsFromTheReplyAndAFriendOpensItsGear()
	{
		TestGame.Boot();
		TestGame.Load("GAME_MAIN");
		// the achievements' friend quest (34) goes to FRIEND
		KAchievementPanel achievements = TestGame.Find("MainScene/AchievementPanel").GetComponent<KAchievementPanel>();
		TestGame.Click("MainScene/Button_Achievement");
		TestGame.RunUntil(() => achievements.gameObject.activeSelf);
		// Only the row whose content type is 34 is clicked, and its take button opens the friend
		// panel.
		Assert.True(UICamera.Click(System.Array.Find(achievements.mUIGrid.GetComponentsInChildren<KAchievementComp>(), r => r.mContent.mTypeID == 34).mButton_Take.gameObject));
		KFriendPanel panel = TestGame.Find("MainScene/FriendPanel").GetComponent<KFriendPanel>();
		TestGame.RunUntil(() => panel.gameObject.activeSelf);
		// Three friends fill the first three cells, and the fourth is left empty.
		Assert.Equal(new[] { "关羽", "张飞", "刘备", "" }, System.Array.ConvertAll(panel.mFriendGrids, g => g.mNameLabel.text));
		Assert.Equal("hero_6", panel.mFriendGrids[1].mIconTextureSpr.mSprite.spriteName);
		Assert.False(panel.mFriendGrids[3].transform.FindChild("Background").gameObject.activeSelf);

		GameObject view = TestGame.Find("MainScene/CharInfoPanel/EquipView");
		// A click on the empty cell opens nothing within 20 frames.
		Assert.True(UICamera.Click(panel.mFriendGrids[3].gameObject));
		TestGame.Frames(20);
		Assert.False(view.activeSelf);
		Assert.True(UICamera.Click(panel.mFriendGrids[1].gameObject));
		TestGame.RunUntil(() => view.activeSelf);
		// The private field read by reflection shows that the gear view loaded the uid of the
		// second friend.
		Assert.Equal(2002L, typeof(KEquipView).GetField("mCharUid", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(view.GetComponent<KEquipView>()));
	}
}
