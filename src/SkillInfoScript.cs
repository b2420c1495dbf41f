using UnityEngine;

public class SkillInfoScript : MonoBehaviour {
	public UISprite _icon;
	public UILabel _info;

	public void SetSkillInfo(SKSkill skill, SKHeroData heroData) {
		_icon.spriteName = SkillGrid.GetSpriteName (skill.skillId);
		if (skill.tableValue < 0) {
			_info.text = KMulLanguage.sGetText ("S_SKILL_NOT_OWNED");
		} else {
			_info.text = KMulLanguage.sGetText ("M_SKILL_INFO", skill.tableValue + 1, skill.expert + 1);
		}
		if (heroData != null && heroData.GetRecommendSkill () == skill.skillId) {
			_info.text += KMulLanguage.sGetText ("S_SKILL_RECOMMEND");
		}
	}
}
