using UnityEngine;

/// <summary>
/// The settings panel, loaded from its module prefab. Its close button hides it and calls back.
/// </summary>
public class KSettingPanel : MonoBehaviour, KSubPanelBase
{
    public KReportPanel mReportPanel;
    public UIButton mButton_Close;

    private CommCallback mCloseCallback;

    void Awake()
    {
        UIEventListener.Get(mButton_Close.gameObject).onClick = BtnCallback_Close;
    }

    public void OpenPanel(CommCallback closeCallback)
    {
        mCloseCallback = closeCallback;
        this.gameObject.SetActive(true);
    }

    public void ClosePanel()
    {
        this.gameObject.SetActive(false);
        if (mCloseCallback != null)
        {
            mCloseCallback();
        }
    }

    void BtnCallback_Close(GameObject go)
    {
        ClosePanel();
    }
}
