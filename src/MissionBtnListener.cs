/*
 * Wires the mission window's close button in Start and sets the Title label under the button's
 * parent; a click hides the window, resets MissionScript's stage and mission numbers to -1 and
 * returns the scene to stage status.
 */
using UnityEngine;
using CYRORIA;

public class MissionBtnListener : MonoBehaviour {
    public GameObject MissionCloseBtn;
    public GameObject StageWindow;
    public GameObject MissionWindow;

    private void Start() {
        UIEventListener.Get(MissionCloseBtn).onClick = MissionCloseBtnOnClick;
        MissionCloseBtn.transform.parent.FindChild("Title").FindChild("TitleText").GetComponent<UILabel>().text = KMulLanguage.sGetText("S_MISSION_TITLE");
    }

    private void Update() {

    }

    private void MissionCloseBtnOnClick(GameObject sender) {
        MissionWindow.SetActive(false);

        MissionScript.stageNum = -1;
        MissionScript.missionNum = -1;

		StageInput.status = StageInput.StageSceneStatus.STATUS_STAGE;
    }
}
