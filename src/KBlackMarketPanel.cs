using UnityEngine;
using CYRORIA;

/// <summary>
/// The black-market sub panel: its goods from GET_BLACK_MARKET_DATA in the grid, a click on a good
/// buys it (BLACK_MARKET_BUY) and shows it in the purchase pop-up (KEquipDescPopMenu), which calls
/// back for the connection, the close button, the slot of the newly bought equipment and the gold
/// and money labels.
/// </summary>
public class KBlackMarketPanel : MonoBehaviour, KSubPanelBase
{
    public KConnectPanel mConnectPanel;
    public UIButton mButton_Close;
    public UILabel mLabel_Gold;
    public UILabel mLabel_Money;
    public int mBuyNewEquipSlotID;
    public Transform mGrid;
    public KEquipDescPopMenu mEquipDescPopMenu;

    private CommCallback mCloseCallback;
    /// <summary>The goods of the last GET_BLACK_MARKET_DATA reply: equip_id, rare, price, sold.</summary>
    private JsonData mGoodsData;
    /// <summary>Index of the good last clicked, sent as "index" in the purchase request.</summary>
    private int mBuyIdx;

    void Awake()
    {
        UIEventListener.Get(mButton_Close.gameObject).onClick = BtnCallback_Close;
    }

    public void OpenPanel(CommCallback closeCallback)
    {
        mCloseCallback = closeCallback;
        this.gameObject.SetActive(true);
        mEquipDescPopMenu.Close();
        UpdateGold_MoneyLabel();
        mConnectPanel.Connect(NetAction.GET_BLACK_MARKET_DATA, null, NCDCallback_GetBlackMarketData);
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

    /// <summary>
    /// The spawners put the goods cells in their places on the first reply; the cells are named by
    /// the index of their good.
    /// </summary>
    void NCDCallback_GetBlackMarketData(JsonData jsonData)
    {
        foreach (KBlackMarketGridSpawner spawner in mGrid.GetComponentsInChildren<KBlackMarketGridSpawner>())
        {
            spawner.SetPrefab();
        }
        mGoodsData = jsonData["goods"];
        for (int i = 0; i < mGoodsData.Count; i++)
        {
            JsonData goods = mGoodsData[i];
            Transform cell = mGrid.GetChild(i);
            cell.gameObject.name = string.Empty + i;
            int equip_id = goods["equip_id"].toInt();
            cell.GetComponentInChildren<KRareItemIconTextureSprite>().Init(KGameDefine.InventoryType.EQUIP, equip_id, goods["rare"].toInt());
            cell.FindChild("Name").GetComponent<UILabel>().text = KGameData.sJSData_EquipInfo[equip_id]["name"].toString();
            cell.FindChild("Price").GetComponent<UILabel>().text = goods["sold"].toBool() ? KMulLanguage.sGetText("S_BLACK_MARKET_SOLD") : "" + goods["price"].toInt();
            UIEventListener.Get(cell.gameObject).onClick = BtnCallback_Buy;
        }
    }

    void BtnCallback_Buy(GameObject go)
    {
        mBuyIdx = int.Parse(go.name);
        mConnectPanel.Connect(NetAction.BLACK_MARKET_BUY, GNID_Buy, NCDCallback_Buy);
    }

    string GNID_Buy()
    {
        SimpleJSON.JSONClass jsonObj = new SimpleJSON.JSONClass();
        jsonObj["index"].AsInt = mBuyIdx;
        return jsonObj.ToJsonString();
    }

    /// <summary>
    /// The reply carries the new gold and money and the bag slot ("slot_num") of the new equipment,
    /// which a sale from the pop-up names.
    /// </summary>
    void NCDCallback_Buy(JsonData jsonData)
    {
        ValvaVio_Caches.sCharData.InitByJsonData(jsonData);
        mBuyNewEquipSlotID = jsonData["slot_num"].toInt();
        UpdateGold_MoneyLabel();
        Summer_Cache.inventoryData.mReloadFlag = true;
        mGrid.GetChild(mBuyIdx).FindChild("Price").GetComponent<UILabel>().text = KMulLanguage.sGetText("S_BLACK_MARKET_SOLD");

        JsonData goods = mGoodsData[mBuyIdx];
        int equip_id = goods["equip_id"].toInt();
        JsonData info = KGameData.sJSData_EquipInfo[equip_id];
        mEquipDescPopMenu.Open(equip_id, info["name"].toString(), info["desc"].toString(), goods["rare"].toInt());
    }
}
