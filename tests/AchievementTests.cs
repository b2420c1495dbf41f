using System.Linq;
using UnityEngine;

public class AchievementTests
{
	// The reply file: type 0 claimed, 21, 10, 2 and 34 unfinished, 1 claimable.
	static KAchievementPanel Open(int level)
	{
		TestGame.Boot();
		TestGame.Load("GAME_MAIN");
		ValvaVio_Caches.sCharData.mLevel = level;
		KAchievementPanel panel = TestGame.Find("MainScene/AchievementPanel").GetComponent<KAchievementPanel>();
		panel.OpenPanel(null);
		TestGame.RunUntil(() => panel.gameObject.activeSelf);
		return panel;
	}

	static KAchievementComp[] Rows(KAchievementPanel panel)
	{
		return panel.mUIGrid.GetComponentsInChildren<KAchievementComp>().OrderByDescending(c => c.transform.localPosition.y).ToArray();
	}

	[Fact]
	public void OpenThenClaim()
	{
		KAchievementPanel panel = Open(11);
		ValvaVio_Caches.sAchievementAllowTakeNum = 2;
		KAchievementComp row = Rows(panel)[0];
		Assert.Equal("通关第2章", row.mLabel_Name.text);
		Assert.Equal("领取", row.mLabel_TakeButton_Text.text);
		Assert.Equal("item_2", row.mAwardGrid.GetComponentInChildren<KIconTextureSprite>().mSprite.spriteName);

		Assert.True(UICamera.Click(row.mButton_Take.gameObject));
		TestGame.RunUntil(() => row.mContent.mTaked);
		Assert.Equal("已领取", row.mLabel_TakeButton_Text.text);
		Assert.False(row.mButton_Take.isEnabled);
		Assert.Equal(1, ValvaVio_Caches.sAchievementAllowTakeNum);
		Assert.Equal(210, ValvaVio_Caches.sCharData.mGold);
	}

	[Fact]
	public void RowsClaimableFirstThenUnfinishedByPriorityWithoutClaimed()
	{
		KAchievementPanel panel = Open(11);
		Assert.Equal(new[] { 1, 2, 10, 21, 34 }, Rows(panel).Select(r => r.mContent.mTypeID));
	}

	[Fact]
	public void GoToBelowItsLevelShowsMessageAndStays()
	{
		KAchievementPanel panel = Open(28);
		KAchievementComp convert = Rows(panel).First(r => r.mContent.mTypeID == 21);
		Assert.True(UICamera.Click(convert.mButton_Take.gameObject));
		Assert.Equal("等级达到30级开放", TestGame.Find("KCoreManager/ConnectPanel/SimpleMessageDialog/Label").GetComponent<UILabel>().text);
		Assert.True(panel.gameObject.activeSelf);

		ValvaVio_Caches.sCharData.mLevel = 29;
		Assert.True(UICamera.Click(convert.mButton_Take.gameObject));
		Assert.False(panel.gameObject.activeSelf);
		Assert.True(TestGame.Find("MainScene/TRANLSATE").activeSelf);
	}
}
