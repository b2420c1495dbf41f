/*
 * Opens and closes the treasure main, treasure clip and match sub panels by enum. GetSubPanel
 * creates each panel on first request and keeps it. It wires the two treasure panels to switch to
 * each other. Below the level threshold, it refuses both treasure panels by showing a message and
 * returning null. OpenWindow stores the close callback so that switching between treasure panels
 * passes the same callback on.
 */
using UnityEngine;

public class SKWindowManager : MonoBehaviour
{

    //NOTE: 新窗口在这添加类型
    public enum TYPE
    {
        TreasureMain,
        TreasureClip,
        Match,
    }

    public KConnectPanel mConnectPanel;
    public SKTreasureMain treaMain;
    public SKTreasureClip treaClip;
    public SKMatchManager matchManager;
    private CommCallback _closeCallback;

    public void OpenWindow(TYPE type, CommCallback closeCallback)
    {
        // Stored even when the panel is refused, so later switches reuse it.
        _closeCallback = closeCallback;
        KSubPanelBase sub = GetSubPanel(type);
        if (sub != null)
        {
            sub.OpenPanel(closeCallback);
        }
    }

    public void CloseWindow(TYPE type)
    {
        KSubPanelBase sub = GetSubPanel(type);
        sub.ClosePanel();
    }

    //NOTE:新窗口在这添加
    public KSubPanelBase GetSubPanel(TYPE type)
    {
        switch (type)
        {
            case TYPE.TreasureMain:
                // The threshold is TREASURE_USE_LEVEL minus one: with 20, mLevel must be at least
                // 19.
                if (ValvaVio_Caches.sCharData.mLevel < KGameData.sJsObjData_GameStaticValues["TREASURE_USE_LEVEL"].toInt( )-1)
                {
                    mConnectPanel.mSimpleMessageDialog.SimpleShow(KMulLanguage.sGetText("S_TREASURE_OPEN_INFO", KGameData.sJsObjData_GameStaticValues["TREASURE_USE_LEVEL"].toInt()));
                    return null;
                }
                if (treaMain == null)
                {
                    // Created under this object's transform once; later requests return the same
                    // instance.
                    treaMain = SKTreasureMain.CreateAndInit(mConnectPanel, this.gameObject.transform);
                    treaMain.InitBtnClipCallEvent(BtnToClipEvent);
                }
                return treaMain;
            case TYPE.TreasureClip:
                if (ValvaVio_Caches.sCharData.mLevel < KGameData.sJsObjData_GameStaticValues["TREASURE_USE_LEVEL"].toInt( )-1)
                {
                    mConnectPanel.mSimpleMessageDialog.SimpleShow(KMulLanguage.sGetText("S_TREASURE_OPEN_INFO", KGameData.sJsObjData_GameStaticValues["TREASURE_USE_LEVEL"].toInt()));
                    return null;
                }
                if (treaClip == null)
                {
                    treaClip = SKTreasureClip.CreateAndInit(mConnectPanel, this.gameObject.transform);
                    treaClip.InitBtnTreaCallEvent(BtnToTreaEvent);
                }
                return treaClip;
            case TYPE.Match:
                if(matchManager == null)
                {    
                    matchManager = SKMatchManager.CreateAndInit(this.gameObject.transform);    
                }    
                return matchManager;

        }

        // Enum values not handled above give null, and OpenWindow then does nothing.
        return null;
    }

    private void BtnToClipEvent(GameObject gObj)
    {
        CloseWindow(TYPE.TreasureMain);
        OpenWindow(TYPE.TreasureClip,_closeCallback);
    }
    private void BtnToTreaEvent(GameObject gObj)
    {
        // Closes the pending guide step before the clip panel is closed and the main panel
        // reopened.
        mConnectPanel.mNewbieTeachManager.TryToCloseNewbieTeachWithPlusStep(KNewbieTeachManager.KNewbieTeach.New_TreasureClip_Jump_AY);
        CloseWindow(TYPE.TreasureClip);
        OpenWindow(TYPE.TreasureMain,_closeCallback);
    }
}
