using UnityEngine;

public class SkillGrid : MonoBehaviour {
	public UISprite _icon;
	public GameObject _recommend;

	private static string[] sGroupNames = { "atk_", "def_", "asst_", "spc_" };

	// Icon of a table index: groups of 10, e.g. 12 gives "def_3".
	public static string GetSpriteName(int index) {
		return sGroupNames [index / 10] + (index % 10 + 1);
	}

	public void SetGrid() {
		_icon.spriteName = "";
		_recommend.SetActive (false);
	}

	// An unowned skill (tableValue < 0) is drawn grey.
	public void SetGrid(int index, int tableValue) {
		_icon.spriteName = GetSpriteName (index);
		_icon.color = tableValue >= 0 ? Color.white : Color.gray;
		_recommend.SetActive (false);
	}

	public void SetGrid(int index, int tableValue, int recommendSkill) {
		SetGrid (index, tableValue);
		_recommend.SetActive (index == recommendSkill);
	}
}
