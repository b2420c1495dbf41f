/*
 * Shows the player's base info popup. OpenPanel activates it, replays the scale tween on the close
 * button's parent and fills in the ID, the level, the experience or max-level notice, the nickname
 * and the hero icon from cached character data. The settings panel is created on first use and
 * reused afterwards.
 */
using UnityEngine;
using System.Text;

public class KCharBaseInfoPanel : MonoBehaviour {

    public UIButton closeButton;
    public UIButton settingButton;
    public UILabel infoLabel;
    public UILabel nameLabel;

    private KSettingPanel settingPanel;

    public KIconTextureSprite icon;

    public void OpenPanel()
    {
        gameObject.SetActive(true);
        TweenScale tweenScale = closeButton.transform.parent.GetComponent<TweenScale>();
        tweenScale.enabled = true;
        tweenScale.Reset();
        tweenScale.Play(true);

        StringBuilder strBuilder = new StringBuilder();
        strBuilder.Append("ID:" + ValvaVio_Caches.sEncodedCharUID).Append("\n");
        // The level is displayed as mLevel + 1. From mLevel 99 (shown as 100) the max-level notice
        // replaces the experience line, while mLevel 98 shows level 99 with mExp over
        // sGetLevelUpExp(98).
        strBuilder.Append(KMulLanguage.sGetText("S_LEVEL_T")).Append(":").Append("" + (ValvaVio_Caches.sCharData.mLevel + 1)).Append("\n");

        if (ValvaVio_Caches.sCharData.mLevel >= 99)
        {
            strBuilder.Append(KMulLanguage.sGetText("S_NOTICE_MAX_LEVEL") + "!");
        }
        else
        {
            strBuilder.Append(KMulLanguage.sGetText("S_EXP_T")).Append(":").Append(KGameDefine.LABEL_COLOR_EXP + ValvaVio_Caches.sCharData.mExp + "/" + KGameData.sGetLevelUpExp(ValvaVio_Caches.sCharData.mLevel));
        }
        infoLabel.text = strBuilder.ToString();
        nameLabel.text = ValvaVio_Caches.sKCharInfo.mNickName;
        icon.Init(KGameDefine.InventoryType.HERO, ValvaVio_Caches.sCharData.mHeroID);
    }

	void Awake () {
        UIEventListener.Get(closeButton.gameObject).onClick = BtnCallback_Close;
        UIEventListener.Get(settingButton.gameObject).onClick = BtnCallback_Setting;
	}

    private void BtnCallback_Close(GameObject go)
    {
        this.gameObject.SetActive(false);
    }

    private void BtnCallback_Notice(GameObject go)
    {
      
    }

 

    private void BtnCallback_Setting(GameObject go)
    {
        if (settingPanel == null)
        {
            // Loaded as a child of this panel and hidden at once, so OpenPanel controls when it
            // appears. Its report panel is given the core connect panel.
            GameObject instance = KMainSceneManager.sLoadPanelModulePrefab(KMainSceneManager.ExtraPanelModule.Setting, this.gameObject, -50);
            settingPanel = instance.GetComponent<KSettingPanel>();
            settingPanel.gameObject.SetActive(false);
            settingPanel.mReportPanel.mConnectPanel = KCoreManager.inst.mConnectPanel;
        }
        settingPanel.OpenPanel(null);
    }

}
