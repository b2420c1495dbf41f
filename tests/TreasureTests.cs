/*
 * Opens the treasure windows in the main town scene through SKWindowManager and checks the level
 * gate, the raid list, a raid into a battle and back, the five-element stones, and the protection
 * and daily-cap prompts. Town boots and loads GAME_MAIN first and only then resets the treasure
 * cache and sets level, AP and VIP, so windows opened afterwards read those values. RaidList opens
 * the clip window, picks clip 1 and waits for its battle list, then returns the component the
 * assertions read. Replies set before RaidList or a click decide what the list and the battle
 * show.
 */
using System;
using System.IO;
using UnityEngine;

public class TreasureTests
{
	const string WM = "MainScene/SKWindowManager", List = WM + "/SKTreasureClip(Clone)/Battle/List";

	static SKWindowManager Town(int level)
	{
		TestGame.Boot();
		TestGame.Load("GAME_MAIN");
		Sky_Caches.treasureCache = new TreasureCache();
		ValvaVio_Caches.sCharData.mLevel = level;
		ValvaVio_Caches.sCharData.mAP = 50;
		ValvaVio_Caches.sKCharInfo.mVipLevel = 0;
		return TestGame.Find(WM).GetComponent<SKWindowManager>();
	}

	// The clip window's raid list for clip 1.
	static SKTreasureBattle RaidList(SKWindowManager wm)
	{
		wm.OpenWindow(SKWindowManager.TYPE.TreasureClip, null);
		TestGame.Click(WM + "/SKTreasureClip(Clone)/Clips/1");
		TestGame.RunUntil(() => wm.treaClip.battle.gameObject.activeSelf);
		return wm.treaClip.battle;
	}

	[Fact]
	public void TreasureWindowsOpenFromTheLevelAndSwitch()
	{
		SKWindowManager wm = Town(12);
		wm.OpenWindow(SKWindowManager.TYPE.TreasureClip, null);
		// At level 12 the clip window is refused with the level notice and never created, so
		// treaClip stays null. Level 13 opens it here and in the other tests.
		Assert.Equal("等级达到14级开放", wm.mConnectPanel.mSimpleMessageDialog.mLabel.text);
		Assert.Null(wm.treaClip);
		ValvaVio_Caches.sCharData.mLevel = 13;
		bool closed = false;
		// The callback passed to OpenWindow still runs when the main window's close button is
		// pressed, even after switching to the clip window and back.
		wm.OpenWindow(SKWindowManager.TYPE.TreasureMain, () => closed = true);
		TestGame.Click(WM + "/SKTreasureMain(Clone)/btnClip");
		Assert.True(wm.treaClip.gameObject.activeSelf);
		Assert.False(wm.treaMain.gameObject.activeSelf);
		TestGame.Click(WM + "/SKTreasureClip(Clone)/btnTrea");
		TestGame.Click(WM + "/SKTreasureMain(Clone)/btnClose");
		Assert.True(closed);
		Assert.False(wm.treaClip.gameObject.activeSelf || wm.treaMain.gameObject.activeSelf);
	}

	[Fact]
	public void RaidListShowsOpponentsAndRefreshReplacesThem()
	{
		SKTreasureBattle battle = RaidList(Town(13));
		// The count is shown in green. When a later reply carries rob_count 5, it reads 0/5.
		Assert.Equal("[00ff00]4/5", battle.labelActionNum.text);
		Assert.Equal("消耗体力: 2", battle.labelApCost.text);
		SKTreasureBattlePlayer npc = battle.battlePlayer[0];
		// Row 0 from the default reply shows level, name, strength and an 80% rate, and it lists a
		// second hero icon.
		Assert.Equal(new[] { "[ffff00]Lv13", "山贼头目", "[ffff00]1800", "80%" }, new[] { npc.labelLevel.text, npc.labelName.text, npc.labelFight.text, npc.labelRate.text });
		Assert.Equal("hero_2", npc.heroGrid[1].mIcon.mSprite.spriteName);
		Assert.Equal("50%", battle.battlePlayer[1].labelRate.text);
		Assert.False(battle.battlePlayer[3].gameObject.activeSelf);
		// The replacement list holds one entry whose safe_time makes robbing it show the
		// protection notice.
		TestGame.SetReply("GET_TREASURE_CLIP_BATTLE_LIST", "{\"list\":[{\"char_uid\":7,\"safe_time\":2000000000,\"char_level\":1,\"char_name\":\"甲\",\"battle_strength\":9,\"hero_arr\":[]}]}");
		TestGame.Click(WM + "/SKTreasureClip(Clone)/Battle/btnRefresh");
		TestGame.RunUntil(() => npc.labelName.text == "甲");
		Assert.Equal("50%", npc.labelRate.text); // now a player
		// Only one entry comes back, so row 1 is hidden.
		Assert.False(battle.battlePlayer[1].gameObject.activeSelf);
		TestGame.Click(List + "/Row0/btnRob");
		Assert.Equal("对方处于保护时间，无法抢夺", battle.mConnectPanel.messageDialog.mLabel.text);
	}

	[Fact]
	public void RaidChecksApThenFightsAndGoesBackToTheClips()
	{
		SKWindowManager wm = Town(13);
		// The town reply is read from the replies folder beside the test binary, and its level is
		// raised from 11 to 13, so the town reloaded after the battle reports the same level Town
		// set.
		string town = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "replies", "GET_USER_INFO_FOR_MAINSCENE.json"));
		TestGame.SetReply("GET_USER_INFO_FOR_MAINSCENE", town.Replace("\"level\":11", "\"level\":13"));
		TestGame.SetReply("GAME_BATTLE_START", "{\"is_win\":false,\"success\":false,\"add_exp\":5,\"money\":10}");
		SKTreasureBattle battle = RaidList(wm);
		ValvaVio_Caches.sCharData.mAP = 1;
		TestGame.Click(List + "/Row0/btnRob");
		// 1 AP is below the cost of 2 shown in labelApCost, so the raid is refused with a notice.
		Assert.Equal("体力不足", battle.mConnectPanel.mSimpleMessageDialog.mLabel.text);
		ValvaVio_Caches.sCharData.mAP = 50;
		TestGame.Click(List + "/Row0/btnRob");
		TestGame.RunUntil(() => Engine.CurrentScene == "BATTLE");
		TestGame.Frames(1);
		SKBattleUIMenuResult menu = TestGame.Find("BattleScene/SKBattleUIMenuResult").GetComponent<SKBattleUIMenuResult>();
		Assert.Equal("抢夺失败经验: [00ffff]+5[-]\n铜钱: [ffcc00]+10[-]\n", menu.labelResult.text);
		Assert.Equal("再抢一次", menu.labelNext.text);
		Assert.Equal(9000000001L, SKBattleDataManager.netSendJson["seed"].AsLong);
		TestGame.Click("BattleScene/SKBattleUIMenuResult/menu/btnOK");
		// Waits for both the return to GAME_MAIN and the clip window being created again.
		TestGame.RunUntil(() => Engine.CurrentScene == "GAME_MAIN" && Engine.Find(WM + "/SKTreasureClip(Clone)") != null);
		Assert.True(TestGame.Find(WM + "/SKTreasureClip(Clone)").activeSelf);
	}

	[Fact]
	public void EquippedTreasuresLightTheirStonesAndAStoneNamesItsElement()
	{
		SKWindowManager wm = Town(13);
		wm.OpenWindow(SKWindowManager.TYPE.TreasureMain, null);
		SKFiveElement five = wm.treaMain.fiveElement;
		TestGame.RunUntil(() => five.spriteStoneArr[0].gameObject.activeSelf); // equipped 6, 3, 4
		// Stones 0, 2 and 4 are lit, and 1 and 3 are not.
		Assert.Equal(new[] { true, false, true, false, true }, Array.ConvertAll(five.spriteStoneArr, s => s.gameObject.activeSelf));
		TestGame.Click(WM + "/SKTreasureMain(Clone)/FiveElement/1");
		Assert.Equal("木", wm.treaMain.labelElement.text);
	}

	[Fact]
	public void OwnProtectionAsksBeforeRaidingAndTheDailyCapStops()
	{
		SKWindowManager wm = Town(13);
		TestGame.SetReply("GET_TREASURE_CLIP_LIST", "{\"safe_time\":2000000000}");
		TestGame.SetReply("GET_TREASURE_CLIP_BATTLE_LIST", "{\"rob_count\":5,\"list\":[{\"char_uid\":8,\"safe_time\":1,\"char_level\":1,\"char_name\":\"乙\",\"battle_strength\":9,\"hero_arr\":[]}]}");
		SKTreasureBattle battle = RaidList(wm);
		// saftTime becoming positive shows that the clip-list reply has been read.
		TestGame.RunUntil(() => Sky_Caches.treasureCache.saftTime > 0);
		TestGame.Click(List + "/Row0/btnRob"); // the opponent's protection is over, ours is not
		Assert.Equal("抢夺将解除你的保护时间，是否继续？", battle.mConnectPanel.messageDialog.mLabel.text);
		// After the player confirms, rob_count 5 stops the raid with the daily-cap notice, and the
		// count reads 0/5.
		TestGame.Click("KCoreManager/ConnectPanel/MessageDialog/ButtonOK");
		Assert.Equal("今日抢夺次数已用完", battle.mConnectPanel.mSimpleMessageDialog.mLabel.text);
		Assert.Equal("[00ff00]0/5", battle.labelActionNum.text);
	}
}
