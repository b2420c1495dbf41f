using UnityEngine;

public class MarketProfileTests
{
	[Fact]
	public void SellingTheNewEquipShowsTheMoneyGained()
	{
		TestGame.Boot();
		TestGame.Load("GAME_MAIN");
		ValvaVio_Caches.sCharData.mMoney = 5000;
		KCoreManager.inst.mMainSceneManager.OpenSubPanel(KMainSceneManager.SubPanel.BLACK_MARKET);
		KEquipDescPopMenu menu = TestGame.Find("MainScene/BlackMarketPanel/EquipDescPopMenu").GetComponent<KEquipDescPopMenu>();
		menu.Open(3, "base", "detail", 2);
		Assert.Contains(KMulLanguage.sGetText("M_BLACK_MARKET_SELL_PRICE_HINT", "" + KGameData.sJSData_EquipInfo[3]["sell_price"].toInt()), menu.mLabel_Detail.text);

		TestGame.Click("MainScene/BlackMarketPanel/EquipDescPopMenu/Button_Sell");
		GameObject dialog = TestGame.Find("KCoreManager/ConnectPanel/SimpleMessageDialog");
		TestGame.RunUntil(() => dialog.activeSelf);
		Assert.Equal(KMulLanguage.sGetText("M_BLACK_MARKET_SELLED_ITEM_HINT", "120", KGameDefine.MONEY_NAME), dialog.transform.FindChild("Label").GetComponent<UILabel>().text);
		Assert.Equal("5120", TestGame.Find("MainScene/BlackMarketPanel/Label_Money").GetComponent<UILabel>().text);
		Assert.False(menu.gameObject.activeSelf);
	}

	[Fact]
	public void CardShowsExpBelowTheMaxLevelAndTheNoticeAtIt()
	{
		TestGame.Load("GAME_MAIN");
		KCharBaseInfoPanel card = TestGame.Find("MainScene/CharBaseInfoPanel").GetComponent<KCharBaseInfoPanel>();
		ValvaVio_Caches.sCharData.mLevel = 5;
		ValvaVio_Caches.sCharData.mExp = 30;
		card.OpenPanel();
		Assert.EndsWith(":" + KGameDefine.LABEL_COLOR_EXP + "30/" + KGameData.sGetLevelUpExp(5), card.infoLabel.text);
		ValvaVio_Caches.sCharData.mLevel = 99;
		card.OpenPanel();
		Assert.EndsWith(KMulLanguage.sGetText("S_NOTICE_MAX_LEVEL") + "!", card.infoLabel.text);

		TestGame.Click("MainScene/CharBaseInfoPanel/Frame/Button_Setting");
		KSettingPanel setting = card.GetComponentInChildren<KSettingPanel>();
		Assert.Same(KCoreManager.inst.mConnectPanel, setting.mReportPanel.mConnectPanel);
	}

	[Fact]
	public void FriendListFillsCellsFromTheReplyAndAFriendOpensItsGear()
	{
		TestGame.Boot();
		TestGame.Load("GAME_MAIN");
		KCoreManager.inst.mMainSceneManager.OpenSubPanel(KMainSceneManager.SubPanel.FRIEND);
		KFriendPanel panel = TestGame.Find("MainScene/FriendPanel").GetComponent<KFriendPanel>();
		TestGame.RunUntil(() => panel.gameObject.activeSelf);
		Assert.Equal(new[] { "关羽", "张飞", "刘备", "" }, System.Array.ConvertAll(panel.mFriendGrids, g => g.mNameLabel.text));
		Assert.Equal("hero_6", panel.mFriendGrids[1].mIconTextureSpr.mSprite.spriteName);
		Assert.False(panel.mFriendGrids[3].transform.FindChild("Background").gameObject.activeSelf);

		GameObject view = TestGame.Find("MainScene/CharInfoPanel/EquipView");
		Assert.True(UICamera.Click(panel.mFriendGrids[3].gameObject));
		TestGame.Frames(20);
		Assert.False(view.activeSelf);
		Assert.True(UICamera.Click(panel.mFriendGrids[1].gameObject));
		TestGame.RunUntil(() => view.activeSelf);
		Assert.Equal(2002L, typeof(KEquipView).GetField("mCharUid", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(view.GetComponent<KEquipView>()));
	}
}
