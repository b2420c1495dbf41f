using UnityEngine;

/// <summary>The tutorial: one current step; a step opens, is checked or closes only while it is the current one.</summary>
public class KNewbieTeachManager : MonoBehaviour
{
	/// <summary>
	/// Steps in tutorial order; step - 1 is the step before, which each StartNewGuide closes.
	/// New_HardModeClickStage is 0 so that MissionScript, closing it with plus steps 93, 95 and 96,
	/// lands on the hard-mode steps that it opens next.
	/// </summary>
	public enum KNewbieTeach
	{
		New_HardModeClickStage,
		New_ClickStageIcon,
		New_ClickStage,
		New_EnterMission,
		New_ClickMission,
		New_Battle_NextBattle,
		New_BlackMarketBuyWeaponOK,
		New_BlackMarketClose,
		New_ClickSkill,
		New_SkillTeach,
		New_SkillClose,
		New_SkillClickStage,
		New_SkillEnterMission,
		New_SkillClickMission,
		New_ClickEliteStage,
		New_EliteClickStage,
		New_EliteClickFight,
		New_RefreshSkillClickAttribute,
		New_RefreshSkillClickSkill,
		New_RefreshSkillClickDesc,
		New_TreasureClip_Jump_AY,
		New_TreasureClip_Rob_Npc,
		New2_ClickActivityForSignin,
		New2_ClickActivityCloseSigninPanel,
		New2_ClickCloseActivityLevelUpPanel,
		New_HardModeGetStarReward = 93,
		New_HardModeGetReward,
		New_HardModeClickDiffBtn,
		New_HardModeDesc,
	}

	/// <summary>The current step, from the player's data (KNetLoader_ToMainScene); past every step the tutorial is done.</summary>
	public static int sNowStep = 100;

	/// <summary>The open step's messages; this object is active while a step is open.</summary>
	public UILabel mLabel;

	public static bool sCheckForTeach(KNewbieTeach step)
	{
		return (int)step == sNowStep;
	}

	public void TryToCloseNewbieTeachWithPlusStep(KNewbieTeach step, int plusStep = 1)
	{
		if (sCheckForTeach(step))
		{
			gameObject.SetActive(false);
			sNowStep = (int)step + plusStep;
		}
	}

	public void TryToOpenNewbieTeach(KNewbieTeach step, GameObject focus)
	{
		TryToOpenNewbieTeach(step, null, focus);
	}

	public void TryToOpenNewbieTeach(KNewbieTeach step, string[] msgs, GameObject focus, Transform parent)
	{
		TryToOpenNewbieTeach(step, msgs, focus);
	}

	public void TryToOpenNewbieTeach(KNewbieTeach step, string[] msgs, GameObject focus, bool focusDoClick)
	{
		TryToOpenNewbieTeach(step, msgs, focus);
	}

	public void TryToOpenNewbieTeach(KNewbieTeach step, string[] msgs, GameObject focus)
	{
		if (sCheckForTeach(step))
		{
			mLabel.text = msgs == null ? "" : string.Join("\n", msgs);
			gameObject.SetActive(true);
		}
	}
}
