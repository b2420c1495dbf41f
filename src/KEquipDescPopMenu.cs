/*
 * Shows a popup for newly obtained equipment on the black market panel: its icon, description and
 * a sell-price hint, with OK, sell and go-to-inventory buttons. Open must be called first, since
 * it fills the labels and wires the buttons. Selling sends a request through the panel's
 * connection. GNID_Sell builds the request body, and NCDCallback_Sell handles the reply by
 * reloading character data and reporting the money gained. OK hides the popup and moves the newbie
 * tutorial forward.
 */
using UnityEngine;

public class KEquipDescPopMenu : MonoBehaviour
{
    public UILabel mLabel_BaseInfo;
    public UILabel mLabel_Detail;
    public KRareItemIconTextureSprite mIcon;
    public UIButton mButton_GoInventory;
    public UIButton mButton_OK;
    public UIButton mButton_Sell;
    public KBlackMarketPanel mBlackMarketPanel;

    public void Open(int equip_id, string baseInfo, string detailInfo, int rare)
    {
        this.gameObject.SetActive(true);

        // Handlers are assigned with =, not +=, so opening the popup again replaces them instead
        // of stacking duplicates.
        UIEventListener.Get(this.mButton_OK.gameObject).onClick = BtnCallback_OK;
        UIEventListener.Get(this.mButton_Sell.gameObject).onClick = BtnCallback_Sell;
        UIEventListener.Get(this.mButton_GoInventory.gameObject).onClick = BtnCallback_GoInventory;

        Transform trans = this.transform;
        KMulLanguage.sSetLabelText(new UILabel[]
                               {
                                   trans.FindChild("Button_Sell").GetComponentInChildren<UILabel>(),
                                   trans.FindChild("Label_Title").GetComponent<UILabel>()
                               }, new string[]
                               {
                                   "S_BLACK_MARKET_SELL",
                                   "S_GOT_NEW_EQUIP"
                               });

        mLabel_BaseInfo.text = baseInfo;
        int sell_price = KGameData.sJSData_EquipInfo[equip_id]["sell_price"].toInt();
        // The price from the equipment table fills the hint's single argument, so a sell_price of
        // 120 is passed as "120".
        string hint = "\n\n" + KMulLanguage.sGetText("M_BLACK_MARKET_SELL_PRICE_HINT", new string[] { "" + sell_price }) + "[-]";
        mLabel_Detail.text = detailInfo + hint;
        mIcon.Init(KGameDefine.InventoryType.EQUIP, equip_id, rare);
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    void BtnCallback_OK(GameObject go)
    {
        this.gameObject.SetActive(false);
        mBlackMarketPanel.mConnectPanel.mNewbieTeachManager.TryToCloseNewbieTeachWithPlusStep(KNewbieTeachManager.KNewbieTeach.New_BlackMarketBuyWeaponOK);

        mBlackMarketPanel.mConnectPanel.mNewbieTeachManager.TryToOpenNewbieTeach(KNewbieTeachManager.KNewbieTeach.New_BlackMarketClose,
            mBlackMarketPanel.mButton_Close.gameObject);
    }

    void BtnCallback_Sell(GameObject go)
    {
        mBlackMarketPanel.mConnectPanel.Connect(NetAction.GAME_INVENTORY_SELL,
            GNID_Sell, NCDCallback_Sell);
    }

    void BtnCallback_GoInventory(GameObject go)
    {
        mBlackMarketPanel.ClosePanel();
        KCoreManager.inst.mMainSceneManager.OpenSubPanel(KMainSceneManager.SubPanel.INVENTORY);
    }

    public void NCDCallback_Sell(CYRORIA.JsonData jsonData)
    {
        // Money is read before InitByJsonData overwrites the character data. If it is 500 before
        // and 620 after, the dialog reports 120.
        int oldMoneyCount = ValvaVio_Caches.sCharData.mMoney;

        // Flags the inventory cache for reload because the sale changed its contents.
        Summer_Cache.inventoryData.mReloadFlag = true;

        this.gameObject.SetActive(false);

        ValvaVio_Caches.sCharData.InitByJsonData(jsonData);

        int delta_money = ValvaVio_Caches.sCharData.mMoney - oldMoneyCount;
        mBlackMarketPanel.mConnectPanel.mSimpleMessageDialog.SimpleShow(KMulLanguage.sGetText("M_BLACK_MARKET_SELLED_ITEM_HINT",
            new string[] { "" + delta_money, KGameDefine.MONEY_NAME }));

        mBlackMarketPanel.UpdateGold_MoneyLabel();
    }

    public string GNID_Sell()
    {
        SimpleJSON.JSONClass jsonObj = new SimpleJSON.JSONClass();
        // The slot comes from the panel's mBuyNewEquipSlotID, so the panel must hold the new
        // item's slot before Sell is pressed.
        jsonObj["slot_at"].AsInt = mBlackMarketPanel.mBuyNewEquipSlotID;
        jsonObj["_in_bm"].AsInt = 1;
        return jsonObj.ToJsonString();
    }

}
