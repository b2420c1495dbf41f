using UnityEngine;

/// <summary>
/// The black-market sub panel, with the members that its purchase pop-up (KEquipDescPopMenu) calls:
/// the connection, the close button, the slot of the newly bought equipment and the gold and money
/// labels.
/// </summary>
public class KBlackMarketPanel : MonoBehaviour, KSubPanelBase
{
    public KConnectPanel mConnectPanel;
    public UIButton mButton_Close;
    public UILabel mLabel_Gold;
    public UILabel mLabel_Money;
    public int mBuyNewEquipSlotID;

    private CommCallback mCloseCallback;

    void Awake()
    {
        UIEventListener.Get(mButton_Close.gameObject).onClick = BtnCallback_Close;
    }

    public void OpenPanel(CommCallback closeCallback)
    {
        mCloseCallback = closeCallback;
        this.gameObject.SetActive(true);
        UpdateGold_MoneyLabel();
    }

    public void ClosePanel()
    {
        this.gameObject.SetActive(false);
        if (mCloseCallback != null)
        {
            mCloseCallback();
        }
    }

    public void UpdateGold_MoneyLabel()
    {
        mLabel_Gold.text = "" + ValvaVio_Caches.sCharData.mGold;
        mLabel_Money.text = "" + ValvaVio_Caches.sCharData.mMoney;
    }

    void BtnCallback_Close(GameObject go)
    {
        ClosePanel();
    }
}
