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

	// Only the skill window is held by this project; any other window opens as a blank placeholder object named after it.
	public void EnterWindow(WindowStatus status) {
		if (status == WindowStatus.WINDOW_SKILL) {
			_skillScript.EnterSkill ();
		} else {
			ChangeWindowStatus (status);
			if (status != WindowStatus.WINDOW_NONE) {
				Transform placeholder = transform.FindChild (status.ToString ());
				if (placeholder == null) {
					placeholder = new GameObject (status.ToString ()).transform;
					placeholder.parent = transform;
				}
				placeholder.gameObject.SetActive (true);
			}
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
