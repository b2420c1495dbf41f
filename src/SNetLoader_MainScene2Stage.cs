using CYRORIA;

/// <summary>Before the stage scene: GET_BATTLE_DATA fills MissionScript's progress statics.</summary>
public class SNetLoader_MainScene2Stage : KLoadingNetLoader
{
	private bool mFinish;

	public NetAction GetNetActionID()
	{
		return NetAction.GET_BATTLE_DATA;
	}

	public GetNetActionData GetNetActionData()
	{
		return null;
	}

	public CommCallback GetConnectFailedCallback()
	{
		return null;
	}

	public NetConnectSuccesCallback GetConnectSuccessCallback()
	{
		return OnSuccess;
	}

	public bool IsNetProcFinish()
	{
		return mFinish;
	}

	/// <summary>Reply: max_stage, max_mission, max_elite_stage, got_reward [ids], star_data [{star_num, reward_got_arr, hard_mark_arr, elite_challenge_num}] one per stage.</summary>
	private void OnSuccess(JsonData data)
	{
		MissionScript.nowMyMaxStage = data["max_stage"].toInt();
		MissionScript.nowMyMaxMission = data["max_mission"].toInt();
		MissionScript.nowMyMaxEliteStage = data["max_elite_stage"].toInt();
		JsonData got = data["got_reward"];
		MissionScript.nowGotReward = new int[got.Count];
		for (int i = 0; i < got.Count; i++)
		{
			MissionScript.nowGotReward[i] = got[i].toInt();
		}
		JsonData stars = data["star_data"];
		MissionScript.starRewardData = new StarRewardData[stars.Count];
		for (int i = 0; i < stars.Count; i++)
		{
			StarRewardData s = new StarRewardData();
			s.star_num = stars[i]["star_num"].toInt();
			s.elite_challenge_num = stars[i]["elite_challenge_num"].toInt();
			s.reward_got_arr = ToBools(stars[i]["reward_got_arr"]);
			s.hard_mark_arr = ToBools(stars[i]["hard_mark_arr"]);
			MissionScript.starRewardData[i] = s;
		}
		mFinish = true;
	}

	private static bool[] ToBools(JsonData arr)
	{
		bool[] r = new bool[arr.Count];
		for (int i = 0; i < r.Length; i++)
		{
			r[i] = arr[i].toBool();
		}
		return r;
	}
}
