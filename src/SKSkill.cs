public class SKSkill {
	public int skillId;
	public int tableValue;
	public int expert;

	// tableValue < 0 = not owned; expert = the mastery of the skill's group (10 skills a group).
	public static SKSkill CreateSkill(int skillId, int tableValue, int[] expert) {
		SKSkill skill = new SKSkill ();
		skill.skillId = skillId;
		skill.tableValue = tableValue;
		skill.expert = expert [skillId / 10];
		return skill;
	}
}
