using CYRORIA;

public class SkillCache {
	public int[] skillTable = new int[SKDefSkill.SKILL_COUNT];
	public int[] skillExpert = new int[4];
	public int slotNum;
	public int freeNum;
	public bool mReloadFlag = true;

	// Reply fields: skill_table (40 ints, -1 = not owned), skill_expert (4 ints), slot_num, free_num (free resets used).
	public void GetSkillDataFromNet(JsonData jsonData) {
		for (int i = 0; i < skillTable.Length; i++) {
			skillTable [i] = jsonData ["skill_table"] [i].toInt ();
		}
		for (int i = 0; i < skillExpert.Length; i++) {
			skillExpert [i] = jsonData ["skill_expert"] [i].toInt ();
		}
		slotNum = jsonData ["slot_num"].toInt ();
		freeNum = jsonData ["free_num"].toInt ();
		mReloadFlag = false;
	}

	// "id,value;id,value;..." -> the 7 slot ids, -1 for an empty or missing slot.
	public int[] SkillSlotStr2Int(string skill) {
		int[] slots = new int[7];
		string[] data = string.IsNullOrEmpty (skill) ? new string[0] : skill.Split (';');
		for (int i = 0; i < slots.Length; i++) {
			slots [i] = i < data.Length ? int.Parse (data [i].Split (',') [0]) : -1;
		}
		return slots;
	}
}
