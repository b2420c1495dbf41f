/*
 * Checks scene changes driven by replies. One test checks that the battle button reads stage
 * progress into MissionScript statics before the stage loads. The other patches the town reply to
 * an early tutorial step, reloads the town through the loader, and checks that the tutorial and
 * the signin page show. The static tutorial step is reset afterwards.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public class SceneTests
{
	[Fact]
	public void ToBattleLoadsStageWithProgressFromReply()
	{
		TestGame.Boot();
		string star = "{\"star_num\":5,\"reward_got_arr\":[1,0,0],\"hard_mark_arr\":[1,1,1,0,0],\"elite_challenge_num\":2}";
		TestGame.SetReply("GET_BATTLE_DATA", "{\"max_stage\":2,\"max_mission\":1,\"max_elite_stage\":1,\"got_reward\":[100,200],\"star_data\":["
			+ string.Join(",", Enumerable.Repeat(star, 4)) + "]}");
		// Clearing it first shows that the load fills it again.
		MissionScript.starRewardData = null;
		TestGame.Load("GAME_MAIN");

		// The scene does not change at once; it waits for the battle reply.
		KCoreManager.inst.mMainSceneManager.BtnCallback_ToBattle(null);
		Assert.Equal("GAME_MAIN", Engine.CurrentScene);
		TestGame.RunUntil(() => Engine.CurrentScene == "STAGE");

		Assert.Equal(new[] { 2, 1, 1 }, new[] { MissionScript.nowMyMaxStage, MissionScript.nowMyMaxMission, MissionScript.nowMyMaxEliteStage });
		Assert.Equal(new[] { 100, 200 }, MissionScript.nowGotReward);
		Assert.Equal(4, MissionScript.starRewardData.Length);
		Assert.Equal(5, MissionScript.starRewardData[3].star_num);
		// The 1 and 0 values in the reply become true and false.
		Assert.Equal(new[] { true, false, false }, MissionScript.starRewardData[3].reward_got_arr);
		Assert.Equal(new[] { true, true, true, false, false }, MissionScript.starRewardData[3].hard_mark_arr);
		Assert.NotNull(KCoreManager.inst.mMisstionScript);
	}

	[Fact]
	public void TutorialStepFromReplyOpensEventsOnSigninAndShows()
	{
		TestGame.Boot();
		string town = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "replies", "GET_USER_INFO_FOR_MAINSCENE.json"));
		// The patched reply has signin 0 and tutorial step 22 in place of 1 and 100.
		TestGame.SetReply("GET_USER_INFO_FOR_MAINSCENE", town.Replace("\"signin\":1", "\"signin\":0").Replace("\"newbie_step\":100", "\"newbie_step\":22"));
		TestGame.Load("GAME_MAIN");
		try
		{
			KLoadManager.GoSceneWithLoading(XS_Scene.GAME_MAIN, null, new KNetLoader_ToMainScene());
			// The load is done once the loader object is gone.
			TestGame.RunUntil(() => Engine.Find("LoadManager") == null);
			TestGame.Frames(2);
			Assert.True(TestGame.Find("KCoreManager/ConnectPanel/NewbieTeachManager").activeSelf);
			KActivity_MainPanel panel = TestGame.Find("MainScene/ActivityPanel").GetComponent<KActivity_MainPanel>();
			TestGame.Click("MainScene/Button_Activity"); // the priorities would choose another page
			TestGame.RunUntil(() => panel.gameObject.activeSelf);
			Assert.True(panel.mSigninPanel.gameObject.activeSelf);
		}
		finally
		{
			// The tutorial step is a static, so it is put back to 100 for later tests.
			KNewbieTeachManager.sNowStep = 100;
		}
	}
}
