/*
 * Clicks through the STAGE scene's map, mission list, star chests, sweep, elite popup and ranking,
 * and checks labels, widget states and static progress fields against canned replies. Enter must
 * run first. It sets the progress the scene reads when it loads (highest stage, mission and elite
 * stage, plus one star record for each of four stages) along with level, AP, gold and VIP.
 * OpenStage clicks a map button and waits for the mission window. StartSweep then picks mission 2,
 * raises the count and starts a multi-sweep. Several tests change level, AP, VIP or a star record
 * between clicks to reach each refusal branch in turn.
 */
using UnityEngine;

public class StageTests
{
	const string Map = "StageScene/MissionScript/StageWindow/StagePanel/StageBtns/";
	const string Btn = "StageScene/MissionScript/Buttons/";
	const string Cells = "StageScene/MissionScript/MissionWindow/MissionPanel/DragPanel/MissionGrid/";
	const string Chests = "StageScene/MissionScript/MissionWindow/StarReward/RewradScroll/RewardGrids/";
	const string Info = "StageScene/MissionScript/RewardInfoWindow/";
	const string Pop = "StageScene/MissionScript/MissionPopup/EliteWindow/";
	const string Elite = "StageScene/MissionScript/ElitePopup/EliteWindow/";
	const string Proc = "StageScene/MissionScript/RobProcWindow/RobProcPanel/CtrlBoard/";
	/// <summary>
	/// Simple is the one-line notice label and Msg the confirm dialog's label.
	/// </summary>
	const string Simple = "KCoreManager/ConnectPanel/SimpleMessageDialog/Label";
	const string Msg = "KCoreManager/ConnectPanel/MessageDialog/Label";

	// Progress as the stage loader leaves it: stage 2 of 4 reached at its 3rd mission, elite stage 1.
	static void Enter()
	{
		TestGame.Boot();
		Summer_Cache.inventoryData = new CharInventoryData();
		ValvaVio_Caches.sCharData.mLevel = 12;
		ValvaVio_Caches.sCharData.mAP = 60;
		ValvaVio_Caches.sCharData.mGold = 10;
		ValvaVio_Caches.sKCharInfo.mVipLevel = 2;
		MissionScript.stage_mode = MissionScript.StageMode.NORMAL;
		MissionScript.stage_difficulty = MissionScript.Difficulty.NORMAL_STAGE;
		// These indices are 0-based, so the Stage2 button and its MissionSprite3 are the current
		// ones, which ChapterListShowsMissionsAndSwitchesToHard checks.
		MissionScript.nowMyMaxStage = 1;
		MissionScript.nowMyMaxMission = 2;
		MissionScript.nowMyMaxEliteStage = 0;
		MissionScript.nowGotReward = null;
		// Every stage gets 4 stars, no chests taken, 2 elite tries and all five hard marks set.
		// With 4 stars, chest reward1 can be taken but reward2 cannot.
		MissionScript.starRewardData = new StarRewardData[4];
		for (int i = 0; i < 4; i++)
		{
			MissionScript.starRewardData[i] = new StarRewardData { star_num = 4, reward_got_arr = new bool[3], elite_challenge_num = 2, hard_mark_arr = new bool[] { true, true, true, true, true } };
		}
		TestGame.Load("STAGE");
	}

	static string Text(string path)
	{
		return TestGame.Find(path).GetComponent<UILabel>().text;
	}

	static void OpenStage(int n)
	{
		TestGame.Click(Map + "Stage" + n);
		TestGame.RunUntil(() => TestGame.Find("StageScene/MissionScript/MissionWindow").activeSelf);
	}

	[Fact]
	public void ChapterListShowsMissionsAndSwitchesToHard()
	{
		Enter();
		OpenStage(2);
		Assert.False(AttributeScript.IsNeedGetNetData());
		Assert.Equal(KMulLanguage.sGetEnemyName(7), Text(Cells + "MissionSprite1/HeroName/Label"));
		Assert.True(TestGame.Find(Cells + "MissionSprite3").GetComponent<MissionSpriteBase>().NowMission.activeSelf);
		// The fourth mission cell is drawn as a boss, with BG sprite "5" and a visible BossSymbol.
		Assert.Equal("5", TestGame.Find(Cells + "MissionSprite4/BG").GetComponent<UISprite>().spriteName);
		Assert.True(TestGame.Find(Cells + "MissionSprite4/BossSymbol").activeSelf);
		Assert.Equal("4", Text("StageScene/MissionScript/MissionWindow/StarReward/MyStar/StarNum"));
		TestGame.Click("StageScene/MissionScript/MissionWindow/MissionPanel/BGPanel/MissionCloseBtn");
		OpenStage(1);
		// At level 7 the difficulty button only shows the level notice. Back at 12 it switches to
		// hard mode, where mission 1 keeps enemy 7 but hides its reward button.
		ValvaVio_Caches.sCharData.mLevel = 7;
		TestGame.Click("StageScene/MissionScript/MissionWindow/StarReward/MyStar/DiffButton");
		Assert.Equal("等级达到10级才可开启困难模式", Text(Simple));
		ValvaVio_Caches.sCharData.mLevel = 12;
		TestGame.Click("StageScene/MissionScript/MissionWindow/StarReward/MyStar/DiffButton");
		Assert.Equal("困难模式", Text("StageScene/MissionScript/MissionWindow/StarReward/MyStar/Difficulty"));
		Assert.Equal(KMulLanguage.sGetEnemyName(7), Text(Cells + "MissionSprite1/HeroName/Label"));
		Assert.False(TestGame.Find(Cells + "MissionSprite1/RewardButton").activeSelf);
	}

	[Fact]
	public void StarChestTakenWhenReachedOnly()
	{
		Enter();
		OpenStage(1);
		TestGame.Click(Chests + "reward1/RewardButton");
		Assert.Equal("道具2 ×2\n装备0 ×1", Text(Info + "DragInfo/ChestContain/Label"));
		TestGame.Click(Info + "Undraggable/GetButton");
		// Chest reward1 maps to reward_got_arr[1], so the wait ends when the reply marks it taken.
		TestGame.RunUntil(() => MissionScript.starRewardData[0].reward_got_arr[1]);
		Assert.Equal("已领取", Text(Chests + "reward1/RewardButton/Label"));
		Assert.Equal("获得\n道具2 ×2\n装备0 ×1", Text(Simple));
		// The chest's items land in the inventory, filling slot 4.
		Assert.NotNull(Summer_Cache.inventoryData.GetSlotAt(4));
		TestGame.Click(Chests + "reward2/RewardButton");
		// UICamera.Click returns false here because reward2's get button does not take the click
		// with only 4 stars.
		Assert.False(UICamera.Click(TestGame.Find(Info + "Undraggable/GetButton")));
	}

	[Fact]
	public void MissionRewardTaken()
	{
		Enter();
		OpenStage(1);
		TestGame.Click(Cells + "MissionSprite3/RewardButton");
		TestGame.Click(Info + "Undraggable/GetButton");
		// Enter sets nowGotReward to null, so it turning non-null signals that the reply has
		// arrived; it then holds 100 and 102.
		TestGame.RunUntil(() => MissionScript.nowGotReward != null);
		Assert.Equal(new[] { 100, 102 }, MissionScript.nowGotReward);
		Assert.Equal(KMulLanguage.sGetText("S_HAS_GOT"), Text(Cells + "MissionSprite3/RewardButton/Label"));
		Assert.Equal("获得\n道具1 ×1", Text(Simple));
	}

	static void StartSweep(int times)
	{
		OpenStage(1);
		TestGame.Click(Cells + "MissionSprite2");
		// The loop makes times - 1 plus clicks, so StartSweep(3) clicks plus twice before
		// starting.
		for (int i = 1; i < times; i++)
		{
			TestGame.Click(Pop + "robPart/PlusButton");
		}
		TestGame.Click(Pop + "robPart/MultiButton");
	}

	[Fact]
	public void SweepRunsThreeTimes()
	{
		Enter();
		StartSweep(3);
		// The stop button's text changing to the close label marks the end of the sweep.
		TestGame.RunUntil(() => Text(Proc + "StopButton/Word") == KMulLanguage.sGetText("S_ROB_CLOSE"), 1500);
		// Three normal sweeps give 60 and 300 for the last two figures, 20 and 100 each. The
		// level-up run in SweepStopsOnLevelUp ends with 20 and 100, the amount for one sweep.
		Assert.Equal(KMulLanguage.sGetText("M_ROB_RESULT", 0, 60, 300), Text(Proc + "RobExpMoney/WordLabel"));
		Assert.Equal(3, TestGame.Find(Proc + "RobItem/Grids").transform.childCount);
		// AP falls from 60 to 40 over the three sweeps.
		Assert.Equal(40, ValvaVio_Caches.sCharData.mAP);
	}

	[Fact]
	public void HardSweepCountsHardMissionExp()
	{
		Enter();
		OpenStage(1);
		TestGame.Click("StageScene/MissionScript/MissionWindow/StarReward/MyStar/DiffButton");
		TestGame.Click(Cells + "MissionSprite2");
		TestGame.Click(Pop + "robPart/MultiButton");
		TestGame.RunUntil(() => Text(Proc + "StopButton/Word") == KMulLanguage.sGetText("S_ROB_CLOSE"));
		// One hard sweep of the same mission gives 40 and 200, twice a normal sweep's figures.
		Assert.Equal(KMulLanguage.sGetText("M_ROB_RESULT", 0, 40, 200), Text(Proc + "RobExpMoney/WordLabel"));
	}

	[Fact]
	public void RankingShowsRowsAndPlayerGear()
	{
		Enter();
		TestGame.Click(Btn + "Rank");
		TestGame.RunUntil(() => TestGame.Find("StageScene/MissionScript/RankView").activeSelf);
		const string rows = "StageScene/MissionScript/RankView/DragContent/Grid/";
		// Names carry the BLUE_WORD color prefix.
		Assert.Equal(KGameDefine.BLUE_WORD + "赵云", Text(rows + "Row1/Name"));
		Assert.Equal(KMulLanguage.sGetStageName(2) + "5", Text(rows + "Row2/Result"));
		// The canned ranking has three rows, so Row4 stays hidden.
		Assert.False(TestGame.Find(rows + "Row4").activeSelf);
		TestGame.Click(rows + "Row2");
		TestGame.RunUntil(() => TestGame.Find("StageScene/MissionScript/CharInfoPanel/EquipView").activeSelf);
		Assert.Equal("equip_3", TestGame.Find("StageScene/MissionScript/CharInfoPanel/EquipView/InventoryGrid/Icon/Sprite").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void ElitePopupShowsDungeon()
	{
		Enter();
		TestGame.Click(Btn + "Elite");
		// In elite mode a map button opens ElitePopup instead of MissionPopup.
		TestGame.Click(Map + "Stage1");
		Assert.True(TestGame.Find("StageScene/MissionScript/ElitePopup/EliteWindow").activeSelf);
		Assert.False(TestGame.Find("StageScene/MissionScript/MissionPopup/EliteWindow").activeSelf);
		Assert.Equal("10", Text(Elite + "ApValue"));
		Assert.Equal(KMulLanguage.sGetText("S_ELITE_TITLE"), Text(Elite + "MissionPanel/BGPanel/Title/TitleText"));
		Assert.Equal(3, TestGame.Find(Elite + "EnemyGrid").transform.childCount);
		Assert.Equal(7, TestGame.Find(Elite + "RewardScroll/RewardGrid").transform.childCount);
	}

	[Fact]
	public void StagesOpenUpToProgress()
	{
		Enter();
		// Stage3 lies past the highest reached stage index 1, so it takes no click, while Stage2,
		// the current stage, carries a hint point.
		Assert.False(UICamera.Click(TestGame.Find(Map + "Stage3")));
		Assert.NotNull(Engine.Find(Map + "Stage2/Hint/HintPoint"));
		TestGame.Click(Btn + "Elite");
		// In elite mode only Stage1 is lit, matching elite index 0.
		Assert.True(TestGame.Find(Map + "Stage1/Light").activeSelf);
		Assert.False(TestGame.Find(Map + "Stage2/Light").activeSelf);
		TestGame.Click(Map + "Stage2");
		// The two refusals use different keys: Stage2's names stage 0, and Stage3's names stage 1.
		Assert.Equal(KMulLanguage.sGetText("M_ELITE_ELITE_LIMIT", KMulLanguage.sGetStageName(0)), Text(Simple));
		TestGame.Click(Map + "Stage3");
		Assert.Equal(KMulLanguage.sGetText("M_ELITE_STAGE_LIMIT", KMulLanguage.sGetStageName(1)), Text(Simple));
	}

	[Fact]
	public void EliteTriesAndPrice()
	{
		Enter();
		TestGame.Click(Btn + "Elite");
		TestGame.Click(Map + "Stage1");
		// With elite_challenge_num 2, the label shows 0 tries today and 2 VIP purchases left.
		Assert.Equal("今日挑战次数:[f5ea28]0[-]\nvip挑战购买剩余[f5ea28]2[-]次", Text(Elite + "Challenge/NumLabel"));
		TestGame.Click(Elite + "FightButton");
		// The price is 40 with 2 purchases left and 80 with 1 left.
		Assert.Equal("是否花费[ffd700]40元宝[-]挑战?", Text(Msg));
		TestGame.Click("KCoreManager/ConnectPanel/MessageDialog/ButtonOK");
		// OK leaves the dialog open, and its text is no longer the price question.
		Assert.True(TestGame.Find("KCoreManager/ConnectPanel/MessageDialog").activeSelf);
		Assert.NotEqual("是否花费[ffd700]40元宝[-]挑战?", Text(Msg));
		MissionScript.starRewardData[0].elite_challenge_num = 1;
		TestGame.Click(Elite + "FightButton");
		Assert.Equal("是否花费[ffd700]80元宝[-]挑战?", Text(Msg));
		MissionScript.starRewardData[0].elite_challenge_num = 0;
		TestGame.Click(Elite + "FightButton");
		// With none left, VIP 2 gets the VIP prompt, while VIP 5 gets the notice that today's
		// tries are used up.
		Assert.Equal(KMulLanguage.sGetText("S_ELITE_VIP"), Text(Msg));
		ValvaVio_Caches.sKCharInfo.mVipLevel = 5;
		TestGame.Click(Elite + "FightButton");
		Assert.Equal("本关精英副本今日挑战次数已经用完", Text(Simple));
	}

	[Fact]
	public void SweepRefusedByLevelAndAp()
	{
		Enter();
		OpenStage(1);
		TestGame.Click(Cells + "MissionSprite2");
		// Each refusal is reached by changing one value: level 8 gives the level notice, then
		// level 12 with 5 AP gives the AP notice. The sweep window never opens.
		ValvaVio_Caches.sCharData.mLevel = 8;
		TestGame.Click(Pop + "robPart/MultiButton");
		Assert.Equal(KMulLanguage.sGetText("S_ROB_LEVEL_LIMIT"), Text(Simple));
		ValvaVio_Caches.sCharData.mLevel = 12;
		ValvaVio_Caches.sCharData.mAP = 5;
		TestGame.Click(Pop + "robPart/MultiButton");
		Assert.Equal(KMulLanguage.sGetText("S_ROB_AP_LIMIT"), Text(Simple));
		Assert.False(TestGame.Find("StageScene/MissionScript/RobProcWindow").activeSelf);
	}

	[Fact]
	public void SweepStopsOnLevelUp()
	{
		Enter();
		// A sweep reply with an up_data entry ends the sweep after one round, shows the level-up
		// frame with that text and the level-up notice.
		TestGame.SetReply("GAME_MISSION_ROB", "{\"ap\":50,\"skill_update\":{\"up_data\":[\"等级提升到14级\"]}}");
		StartSweep(3);
		TestGame.RunUntil(() => Text(Proc + "StopButton/Word") == KMulLanguage.sGetText("S_ROB_CLOSE"));
		Assert.Equal("升级啦", Text(Simple));
		Assert.Equal("等级提升到14级", Text("KCoreManager/ConnectPanel/LevelUpFrame/Label"));
		Assert.Equal(KMulLanguage.sGetText("M_ROB_RESULT", 2, 20, 100), Text(Proc + "RobExpMoney/WordLabel"));
	}

	[Fact]
	public void SweepStopsWhenBagFills()
	{
		Enter();
		// This inventory reply sets inven_max to 3 and holds two items, so the sweep stops on the
		// full-bag message with one item in the result grid.
		TestGame.SetReply("GAME_WHOLE_INVENTORY", "{\"inven_max\":3,\"inventory\":[{\"slot_num\":0,\"type\":3,\"id\":1,\"num\":2},{\"slot_num\":1,\"type\":1,\"id\":0,\"num\":1}],\"battle_list\":[]}");
		StartSweep(3);
		TestGame.RunUntil(() => Text(Proc + "StopButton/Word") == KMulLanguage.sGetText("S_ROB_CLOSE"));
		Assert.Equal(KMulLanguage.sGetText("S_ROB_INVEN_MAX"), Text(Msg));
		Assert.Equal(1, TestGame.Find(Proc + "RobItem/Grids").transform.childCount);
	}

	[Fact]
	public void SweepStopsOnServerError()
	{
		Enter();
		TestGame.SetReply("GAME_MISSION_ROB", "{\"err\":1,\"msg\":\"体力不足\"}");
		StartSweep(3);
		// An error reply brings up the message dialog. Even after 100 more frames the result shows
		// no gains and the button still reads stop.
		TestGame.RunUntil(() => TestGame.Find("KCoreManager/ConnectPanel/MessageDialog").activeSelf);
		TestGame.Frames(100);
		Assert.Equal(KMulLanguage.sGetText("M_ROB_RESULT", 3, 0, 0), Text(Proc + "RobExpMoney/WordLabel"));
		Assert.Equal(KMulLanguage.sGetText("S_ROB_STOP"), Text(Proc + "StopButton/Word"));
	}
}
