/*
 * Gives KLoadManager the request, no payload and no failure callback. The success callback copies
 * the reply into the player, event and badge caches and then marks itself finished. KLoadManager
 * checks IsNetProcFinish every frame, so the main scene loads only after a successful reply.
 */
using CYRORIA;

/// <summary>Before the main scene: GET_USER_INFO_FOR_MAINSCENE fills the player and event caches and the badge counts.</summary>
public class KNetLoader_ToMainScene : KLoadingNetLoader
{
	private bool mFinish;

	public NetAction GetNetActionID()
	{
		return NetAction.GET_USER_INFO_FOR_MAINSCENE;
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

	/// <summary>Reply: the character fields, encoded_uid, nickname, vip_level, char_uid, activity_hint [11], signin/gold_consume/gold_charge/recover_ap flags, achievement_num, daily_hint, recover_flags [2], newbie_step (the tutorial's step; absent when it is done).</summary>
	private void OnSuccess(JsonData data)
	{
		// Only the character fields present in the reply are overwritten; the others keep their
		// earlier values.
		ValvaVio_Caches.sCharData.InitByJsonData(data);
		ValvaVio_Caches.sEncodedCharUID = data["encoded_uid"].toString();
		ValvaVio_Caches.sKCharInfo.mNickName = data["nickname"].toString();
		ValvaVio_Caches.sKCharInfo.mVipLevel = data["vip_level"].toInt();
		ValvaVio_Caches.sLoginCharInfo.char_uid = data["char_uid"].toLong();
		MeldaniaK_Caches.sActivityHintJsonData = data["activity_hint"];
		MeldaniaK_Caches.sACT_SigninAllowTake = data["signin"].toBool();
		MeldaniaK_Caches.sACT_GoldConsumeAllowTake = data["gold_consume"].toBool();
		MeldaniaK_Caches.sACT_GoldChargeAllowTake = data["gold_charge"].toBool();
		MeldaniaK_Caches.sEventCache.mRecoverAPAllow = data["recover_ap"].toBool();
		ValvaVio_Caches.sAchievementAllowTakeNum = data["achievement_num"].toInt();
		ValvaVio_Caches.sDialyQuestHintFlag = data["daily_hint"].toBool();
		// The loop runs for the length of the flag array (2), so recover_flags needs at least two
		// entries: [0] noon and [1] evening.
		for (int i = 0; i < KMainSceneManager.sActive_DailyRecoverFlags.Length; i++)
		{
			KMainSceneManager.sActive_DailyRecoverFlags[i] = data["recover_flags"][i].toBool();
		}
		// When the step is absent, 100 is used. No KNewbieTeach value has that number, so
		// TryToOpenMainSceneTeach opens nothing.
		KNewbieTeachManager.sNowStep = data.Contains("newbie_step") ? data["newbie_step"].toInt() : 100;
		Summer_Cache.inventoryData.mReloadFlag = true;
		Summer_Cache.skillCache.mReloadFlag = true;
		Sky_Caches.heroCache.mReloadFlag = true;
		// Set last, so the scene loads only after every cache write above it.
		mFinish = true;
	}
}
