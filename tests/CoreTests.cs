using CYRORIA;
using UnityEngine;

public class CoreTests
{
	static KCoreManager NewCore()
	{
		Engine.Reset();
		return new GameObject("Core").AddComponent<KCoreManager>();
	}

	[Fact]
	public void CoreLoadsTables()
	{
		NewCore();
		Assert.Equal(6, KGameData.sJsObjData_GameStaticValues["STAGE_BATTLE_COST"].toInt());
		Assert.Equal("3,0,7", KGameData.sJSData_MissionData[1]["missions"][0]["enemy_id"].toString());
	}

	[Fact]
	public void TextFillsArgumentsAndMarksMissingKey()
	{
		NewCore();
		string text = KMulLanguage.sGetText("M_ACHIEVEMENT_PROGRASS", new string[] { "7", "300" });
		Assert.Matches("^[^{}]*7[^{}]*300[^{}]*$", text);
		Assert.Equal("_abc_", KMulLanguage.sGetText("S_NO_SUCH_KEY"));
		Assert.Equal("讨伐董卓", KMulLanguage.sGetStageName(1));
	}

	[Fact]
	public void CharDataTakesOnlyTheReplyFieldsPresent()
	{
		KCharData data = new KCharData();
		data.InitByJsonData(JsonData.Parse("{\"level\":4,\"exp\":120,\"money\":\"500\",\"gold\":30,\"ap\":40,\"hero_id\":3}"));
		Assert.Equal(new[] { 4, 120, 500, 30, 40, 3 }, new[] { data.mLevel, data.mExp, data.mMoney, data.mGold, data.mAP, data.mHeroID });
		data.InitByJsonData(JsonData.Parse("{\"money\":900,\"err\":0}"));
		Assert.Equal(new[] { 4, 120, 900, 30, 40, 3 }, new[] { data.mLevel, data.mExp, data.mMoney, data.mGold, data.mAP, data.mHeroID });
	}

	[Fact]
	public void DelayedCallbackRunsOnceAfterItsDelay()
	{
		Engine.Reset();
		int calls = 0;
		KDelayEventExecutor.sDelayExecute(() => calls++, 0.1f);
		Engine.Frames(4);
		Assert.Equal(0, calls);
		Engine.Frames(3);
		Assert.Equal(1, calls);
		Engine.Frames(20);
		Assert.Equal(1, calls);
	}
}
