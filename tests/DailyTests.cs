/*
 * Drives the daily quest panel through the town scene against canned server replies. Open boots
 * the server, loads the town, sets the player level and clicks the daily button, then waits until
 * the panel shows. Rows reads the grid in on-screen order, and QuestButton finds a quest's button
 * by its type inside those rows. The tests cover chest claims, row order, a refreshed reply, a
 * chest short of points, and level gating.
 */
using System.Linq;
using UnityEngine;

public class DailyTests
{
	// The panel opened by the town's button, with the reply file (70 of 150 points, small chest taken) at level 11.
	static KDailyPanel Open(int level)
	{
		TestGame.Boot();
		TestGame.Load("GAME_MAIN");
		ValvaVio_Caches.sCharData.mLevel = level;
		KDailyPanel panel = TestGame.Find("MainScene/DailyPanel").GetComponent<KDailyPanel>();
		TestGame.Click("MainScene/Button_Daily");
		TestGame.RunUntil(() => panel.gameObject.activeSelf);
		return panel;
	}

	static Transform[] Rows(KDailyPanel panel)
	{
		Transform grid = panel.mGrid.transform;
		// Rows are ordered top to bottom by local y, so index 0 is the top row, whatever the child
		// order.
		return Enumerable.Range(0, grid.childCount).Select(grid.GetChild).OrderByDescending(t => t.localPosition.y).ToArray();
	}

	static GameObject QuestButton(KDailyPanel panel, int type)
	{
		// Rows are named by points and each holds a button named by its quest type, so this takes
		// the first row that has one.
		return Rows(panel).Select(r => r.FindChild("" + type)).First(b => b != null).gameObject;
	}

	[Fact]
	public void OpenThenClaimChest()
	{
		KDailyPanel panel = Open(11);
		// Money starts at zero so that the medium chest's reward alone must bring it to 5200.
		ValvaVio_Caches.sCharData.mMoney = 0;
		Assert.Equal("当前积分:70/150", panel.mLabel_Point.text);
		Assert.Equal(219f, panel.mSprPointBar.transform.localScale.x);
		Assert.Equal("已领取", panel.mButton_TakeAward_Small.GetComponentInChildren<UILabel>().text);

		TestGame.Click("MainScene/DailyPanel/Button_TakeMedium");
		TestGame.RunUntil(() => ValvaVio_Caches.sCharData.mMoney == 5200);
		Assert.Equal("已领取", panel.mButton_TakeAward_Medium.GetComponentInChildren<UILabel>().text);
		Assert.False(panel.mButton_TakeAward_Medium.isEnabled);
		Assert.StartsWith("获得", TestGame.Find("KCoreManager/ConnectPanel/SimpleMessageDialog/Label").GetComponent<UILabel>().text);
	}

	[Fact]
	public void RowsSortOpenUnfinishedFirstAndLockedLast()
	{
		KDailyPanel panel = Open(11);
		// EquipUp unfinished 500, StageBattle with extra runs 300, Arena done 100, locked: FeedPet 33, HeroTake 26, Translate 21
		Assert.Equal(new[] { "500", "300", "100", "33", "26", "21" }, Rows(panel).Select(r => r.name));
		Assert.Equal("武将装备强化 (1/3)", Rows(panel)[0].FindChild("Label_Text").GetComponent<UILabel>().text);

		// a later reply with fewer quests leaves no row of the earlier one
		TestGame.SetReply("GET_DAILY_QUEST_DATA", "{\"point_max\":150,\"quest_data\":[{\"quest_type_int\":10,\"max\":1},{\"quest_type_int\":7,\"max\":1,\"now\":1}]}");
		panel.ClosePanel();
		// Closing and reopening fetches the new reply and rebuilds the grid.
		panel.OpenPanel(null);
		TestGame.RunUntil(() => panel.gameObject.activeSelf);
		Assert.Equal(new[] { "100", "21" }, Rows(panel).Select(r => r.name));
	}

	[Fact]
	public void ChestShortOfPointsOnlyShowsContents()
	{
		KDailyPanel panel = Open(11);
		// With 70 of 150 points the big chest's take button refuses the click, but clicking the
		// chest itself opens its contents.
		Assert.False(UICamera.Click(panel.mButton_TakeAward_Big.gameObject));
		TestGame.Click("MainScene/DailyPanel/BigChest");
		TestGame.Frames(20);
		Assert.True(panel.mChestDetailPanel.gameObject.activeSelf);
		// The detail panel has no take button, and the medium chest stays claimable.
		Assert.False(panel.mChestDetailPanel.mButton_Take.gameObject.activeSelf);
		Assert.True(panel.mButton_TakeAward_Medium.isEnabled);
	}

	[Fact]
	public void QuestBelowItsLevelShowsMessageAndStays()
	{
		KDailyPanel panel = Open(28);
		// At level 28 the type 10 quest shows its level message and the panel stays open.
		Assert.True(UICamera.Click(QuestButton(panel, 10)));
		Assert.Equal("等级达到30级开放", TestGame.Find("KCoreManager/ConnectPanel/SimpleMessageDialog/Label").GetComponent<UILabel>().text);
		Assert.True(panel.gameObject.activeSelf);

		ValvaVio_Caches.sCharData.mLevel = 29;
		// At level 29 the same button passes, closes the panel and opens TRANLSATE.
		Assert.True(UICamera.Click(QuestButton(panel, 10)));
		Assert.False(panel.gameObject.activeSelf);
		Assert.True(TestGame.Find("MainScene/TRANLSATE").activeSelf);
	}
}
