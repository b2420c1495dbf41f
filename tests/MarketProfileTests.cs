using UnityEngine;

public class MarketProfileTests
{
	[Fact]
	public void BuyingAGoodShowsItAndSellingSendsItsSlot()
	{
		TestGame.Boot();
		TestGame.Load("GAME_MAIN");
		KCoreManager.inst.mMainSceneManager.OpenSubPanel(KMainSceneManager.SubPanel.BLACK_MARKET);
		TestGame.RunUntil(() => Engine.Find("MainScene/BlackMarketPanel/Grid/5") != null);
		Assert.Equal("青龙偃月刀", TestGame.Find("MainScene/BlackMarketPanel/Grid/3/Name").GetComponent<UILabel>().text);
		Assert.Equal(KMulLanguage.sGetText("S_BLACK_MARKET_SOLD"), TestGame.Find("MainScene/BlackMarketPanel/Grid/2/Price").GetComponent<UILabel>().text);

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
		Assert.Equal(KMulLanguage.sGetText("M_BLACK_MARKET_SELLED_ITEM_HINT", "400", KGameDefine.MONEY_NAME), dialog.transform.FindChild("Label").GetComponent<UILabel>().text);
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
