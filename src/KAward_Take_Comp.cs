/*
 * Shows one claimable chest with a title and icon, and hands claiming back to its owner through
 * two callbacks keyed by the row's index: one says whether the award may be taken, the other
 * performs the take. Clicking either the icon or the button opens the chest detail panel with the
 * chest name and award data, and the take runs from that panel.
 */
using UnityEngine;

/// <summary>
/// 領獎物
/// </summary>
public class KAward_Take_Comp : MonoBehaviour
{
    public KInventoryChestDetailPanel mChestDetailPanel;
    public UIButton mButton_Take;
    public KIconTextureSprite mIcon;
    public UILabel mLabelTitle;
    public UILabel mLabel_ButtonText;
    private CommCallbackSysObj mTakeCallback;
    private CommBoolCallbackSysObj mAllowTakeCallback;
    private string mAwardData;
    private int mIconID;
    private int mIndex;

    /// <summary>
    /// The callbacks are stored before UpdateButtonAvailable runs, because it invokes
    /// mAllowTakeCallback with mIndex.
    /// </summary>
    public void Init(string title, int icon, int index, string awardData, CommCallbackSysObj takeCallback, CommBoolCallbackSysObj allowTakeCallback, string initButtonText)
    {
        this.mIndex = index;
        this.mAllowTakeCallback = allowTakeCallback;
        this.mIconID = icon;
        this.mTakeCallback = takeCallback;
        this.mLabelTitle.text = title;
        this.mIcon.Init(KGameDefine.InventoryType.CHEST, icon);
        this.mAwardData = awardData;
        this.UpdateButtonAvailable();
        this.SetButtonText(initButtonText);
    }

    /// <summary>
    ///  更新是否可以能取得禮物
    /// </summary>
    public void UpdateButtonAvailable()
    {
        if (this.mAllowTakeCallback(this.mIndex))
        {
            this.mButton_Take.KSetIsEnable(true);
        }
        else
        {
            mButton_Take.KSetIsEnable(false);
        }
    }

    /// <summary>
    ///  設定按鈕文字
    /// </summary>
    /// <param name="text"></param>
    public void SetButtonText(string text)
    {
        // Each caption change also re-queries the allow callback, so an owner that sets a new
        // caption after a claim gets the enabled state refreshed as well.
        this.UpdateButtonAvailable();
        this.mLabel_ButtonText.text = text;
    }

    void Awake()
    {
        UIEventListener.Get(this.mIcon.gameObject).onClick = BtnCallback_Show;
        UIEventListener.Get(this.mButton_Take.gameObject).onClick = this.BtnCallback_Take;
    }

    private void BtnCallback_Show(GameObject go)// = UIEventListener.VoidDelegate
    {
        string chestName = CharInventoryData.sGetCustomChestName(this.mAwardData);
       
        // Whether taking is allowed is evaluated once, when the detail panel opens.
        this.mChestDetailPanel.Open(chestName, this.mAwardData, this.mIconID, new CommCallback(this.Take),mAllowTakeCallback(this.mIndex));
    }

    private void Take()
    {
        this.mTakeCallback(this.mIndex);
    }

    private void BtnCallback_Take(GameObject go) // = UIEventListener.VoidDelegate
    {
        this.BtnCallback_Show(null);
    }
}
