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
		ValvaVio_Caches.sCharData.mLevel = 70;
		ValvaVio_Caches.sCharData.mExp = 30;
		card.OpenPanel();
		Assert.EndsWith(":" + KGameDefine.LABEL_COLOR_EXP + "30/" + KGameData.sGetLevelUpExp(70), card.infoLabel.text);
		ValvaVio_Caches.sCharData.mLevel = 99;
		card.OpenPanel();
		Assert.EndsWith(KMulLanguage.sGetText("S_NOTICE_MAX_LEVEL") + "!", card.infoLabel.text);

		TestGame.Click("MainScene/CharBaseInfoPanel/Frame/Button_Setting");
		KSettingPanel setting = card.GetComponentInChildren<KSettingPanel>();
		Assert.Same(KCoreManager.inst.mConnectPanel, setting.mReportPanel.mConnectPanel);
	}

	[Fact]
	public void FriendCellShowsAFriendAndReportsClicksOnlyThen()
	{
		Engine.Reset();
		GameObject cell = (GameObject)Object.Instantiate(Resources.Load("Main/KFriendGrid"));
		KFriendGrid grid = cell.GetComponent<KFriendGrid>();
		object clicked = null;
		Assert.False(cell.transform.FindChild("Background").gameObject.activeSelf);
		UICamera.Click(cell);

		grid.SetFriendGrid(new FriendSimpleInfo { mHeroID = 4, mNickName = "Lin" }, obj => clicked = obj);
		Assert.Equal("Lin", grid.mNameLabel.text);
		Assert.Equal("hero_4", grid.mIconTextureSpr.mSprite.spriteName);
		UICamera.Click(cell);
		Assert.Same(grid, clicked);

		grid.SetToNull();
		clicked = null;
		UICamera.Click(cell);
		Assert.Null(clicked);
		Assert.Equal("", grid.mNameLabel.text);
	}
}
