using CYRORIA;
using UnityEngine;

public class BattleTests
{
	const string Menu = "BattleScene/SKBattleUIMenuResult";

	// A mission battle (stage 0, mission 0) answered with reply (null: the reply file), up to the result screen.
	static SKBattleUIMenuResult Fight(string reply)
	{
		TestGame.Boot();
		if (reply != null) TestGame.SetReply("GAME_BATTLE_START", reply);
		TestGame.Load("Common/Core");
		SKBattleDataManager.StartMissionBattle(KCoreManager.sGetConnectPanel(), 0, 0, 0, SKBattleUIMenuResult.MissionResultCallBack);
		TestGame.RunUntil(() => Engine.CurrentScene == "BATTLE");
		TestGame.Frames(1);
		return TestGame.Find(Menu).GetComponent<SKBattleUIMenuResult>();
	}

	[Fact]
	public void WonMissionShowsTextRewardsChestAndNextBattle()
	{
		Sky_Caches.heroCache.InitBattleDataArr(JsonData.Parse("[{\"hero_id\":4},{\"hero_id\":5},{\"hero_id\":6}]"));
		SKBattleUIMenuResult menu = Fight("{\"is_win\":true,\"add_exp\":50,\"money\":120,\"ap\":30,\"cost_ap\":6,\"get_star\":3,\"reward\":[{\"type\":3,\"id\":1,\"num\":2},{\"type\":1,\"id\":5}],\"next_mission\":{\"stage\":0,\"m_id\":1},\"reward_chest\":1,\"dead_heroes\":[5]}");
		SKBattleUIHeroList[] heroes = TestGame.Find("BattleScene").GetComponentsInChildren<SKBattleUIHeroList>();
		Assert.Equal(new[] { "hero_4", "hero_5", "hero_6" }, System.Array.ConvertAll(heroes, h => h.iconHead.mSprite.spriteName));
		Assert.Equal(new[] { 1f, 0.5f, 1f }, System.Array.ConvertAll(heroes, h => h.iconHead.mSprite.color.r));
		Assert.True(menu.resultWin.activeSelf);
		Assert.Equal("经验: [00ffff]+50[-]\n铜钱: [ffcc00]+120[-]\n体力: [00ff00]30 -> 24[-]\n初次通过获得[ff0000]3[-]个星星", menu.labelResult.text);
		Assert.Equal(2, menu.rewardGrid.transform.childCount);
		Assert.Equal("item_1", menu.rewardGrid.transform.GetChild(0).GetComponent<InventoryGrid>().mIcon.mSprite.spriteName);
		TestGame.Click(Menu + "/rewardChest");
		TestGame.RunUntil(() => !menu.rewardChest.activeSelf);
		Assert.Equal("获得\n道具1 ×1", menu.connectPanel.mSimpleMessageDialog.mLabel.text);
		Assert.Equal("下一关", menu.labelNext.text);
		// a later result on the reset menu shows its own rewards, not the old ones
		menu.Reset();
		menu.ShowBattleResult(JsonData.Parse("{\"is_win\":true,\"reward\":[{\"type\":3,\"id\":2}],\"next_mission\":{\"stage\":0,\"m_id\":1}}"));
		Assert.Equal(1, menu.rewardGrid.transform.childCount);
		Assert.Equal("item_2", menu.rewardGrid.transform.GetChild(0).GetComponent<InventoryGrid>().mIcon.mSprite.spriteName);
		TestGame.Click(Menu + "/menu/btnNext");
		TestGame.RunUntil(() => TestGame.Find(Menu).GetComponent<SKBattleUIMenuResult>() != menu);
		Assert.Equal(1, SKBattleDataManager.netSendJson["m_id"].AsInt);
	}

	[Fact]
	public void LostMissionShowsTextAdviceAndRetry()
	{
		SKBattleUIMenuResult menu = Fight("{\"is_win\":false,\"add_exp\":10,\"ap\":30,\"cost_ap\":6,\"skill_num\":3}");
		Assert.True(menu.resultLose.activeSelf);
		Assert.Equal("22", menu.btnSpriteArr[0].spriteName);
		Assert.Equal("经验: [00ffff]+10[-]\n体力: [00ff00]30 -> 24", menu.labelResult.text);
		Assert.Equal("再来一次", menu.labelNext.text);
		Assert.Equal("装备太弱，去背包换上更好的装备", menu.recommend_left.label.text);
		Assert.Equal("技能栏还有空位，去装上技能", menu.recommend_right.label.text);
	}

	[Fact]
	public void ShortcutAfterLossOpensTheSkillWindowOnTheMap()
	{
		Fight("{\"is_win\":false,\"skill_num\":3}");
		TestGame.Click(Menu + "/menu/Recommend/1");
		TestGame.RunUntil(() => Engine.CurrentScene == "STAGE" && TestGame.Find("StageScene/SkillManager/SkillWindow").activeSelf);
	}

	[Fact]
	public void ExpBarCrossesTheLevelUpThenTheLevelUpListShows()
	{
		SKBattleUIMenuResult menu = Fight(null); // 80 of 100 exp at level 0, +50: level 1 with 30 of 160
		Assert.False(menu.uiCamera.useMouse);
		TestGame.Frames(40);
		Assert.Equal(1 + 30f / 160, menu.expActionBar.value, 4);
		Assert.Equal(30f / 160, menu.expActionBar.bar.fillAmount, 4);
		Assert.Equal(86, menu.labelResult.transform.localPosition.y);
		TestGame.RunUntil(() => menu.connectPanel.mLevelupFrame.gameObject.activeSelf);
		Assert.True(menu.uiCamera.useMouse);
		Assert.Equal("等级提升到 2", menu.connectPanel.mLevelupFrame.mLabel.text);
		// at the table's last level the bar stops there
		menu.PlayExpActionBar(JsonData.Parse("{\"add_exp\":2000,\"old_exp\":100000,\"old_level\":98}"));
		TestGame.Frames(40);
		Assert.Equal(102000f / 101040, menu.expActionBar.value, 4);
	}

	[Fact]
	public void FullBagShowsTheNoticeAndNoRewards()
	{
		SKBattleUIMenuResult menu = Fight("{\"is_win\":true,\"add_exp\":5,\"money\":9,\"is_full\":1,\"reward\":[{\"type\":3,\"id\":1}]}");
		Assert.Equal(0, menu.rewardGrid.transform.childCount);
		Assert.True(menu.connectPanel.messageDialog.gameObject.activeSelf);
		Assert.Equal(KMulLanguage.sGetText("S_BATTLE_PACKAGE_FULL"), menu.connectPanel.messageDialog.mLabel.text);
	}
}
