using UnityEngine;

public class AttributeManager : MonoBehaviour {
	public enum WindowStatus {
		WINDOW_NONE,
		WINDOW_INVENTORY,
		WINDOW_PET,
		WINDOW_SKILL,
		WINDOW_FORGE,
	}

	public SkillScript _skillScript;

	// Only the skill window is held by this project; the other windows open nothing.
	public void EnterWindow(WindowStatus status) {
		if (status == WindowStatus.WINDOW_SKILL) {
			_skillScript.EnterSkill ();
		} else {
			ChangeWindowStatus (status);
		}
	}

	public void ChangeWindowStatus(WindowStatus status) {
		if (status == WindowStatus.WINDOW_SKILL) {
			_skillScript.InitSkill ();
		} else {
			_skillScript._skillWindow.SetActive (false);
		}
	}
}
