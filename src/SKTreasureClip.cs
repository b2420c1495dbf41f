using UnityEngine;
using CYRORIA;

/// <summary>
/// Treasure clip screen (prefab Treasure/SKTreasureClip): takes the player's protection end from
/// GET_TREASURE_CLIP_LIST; a clip button (named by clip id) opens the raid list; its treasure button
/// switches to the treasure screen.
/// </summary>
public class SKTreasureClip : MonoBehaviour, KSubPanelBase
{
    public KConnectPanel mConnectPanel;
    public UIButton btnTrea, btnClose;
    public UIButton[] btnClipArr;
    public SKTreasureBattle battle;
    private CommCallback mCloseCallback;

    public static SKTreasureClip CreateAndInit(KConnectPanel connectPanel, Transform parent)
    {
        GameObject gObj = (GameObject)Instantiate(Resources.Load("Treasure/SKTreasureClip"));
        gObj.transform.parent = parent;
        gObj.transform.localPosition = Vector3.zero;
        gObj.transform.localScale = Vector3.one;
        SKTreasureClip clip = gObj.GetComponent<SKTreasureClip>();
        clip.mConnectPanel = connectPanel;
        UIEventListener.Get(clip.btnClose.gameObject).onClick = clip.BtnCloseEvent;
        for (int i = 0; i < clip.btnClipArr.Length; ++i)
        {
            UIEventListener.Get(clip.btnClipArr[i].gameObject).onClick = clip.BtnClipEvent;
        }
        return clip;
    }

    public void InitBtnTreaCallEvent(OnClickDelegate callback)
    {
        UIEventListener.Get(btnTrea.gameObject).onClick = callback.Invoke;
    }

    public void OpenPanel(CommCallback closeCallback)
    {
        mCloseCallback = closeCallback;
        gameObject.SetActive(true);
        mConnectPanel.Connect(NetAction.GET_TREASURE_CLIP_LIST, null, NetCallback_GetClipList);
    }

    public void ClosePanel()
    {
        gameObject.SetActive(false);
    }

    private void BtnCloseEvent(GameObject gObj)
    {
        ClosePanel();
        if (mCloseCallback != null)
        {
            mCloseCallback();
        }
    }

    private void NetCallback_GetClipList(JsonData data)
    {
        Sky_Caches.treasureCache.saftTime = data["safe_time"].toInt();
    }

    private void BtnClipEvent(GameObject gObj)
    {
        battle.Init(mConnectPanel, int.Parse(gObj.name));
        battle.OpenPanel(null);
    }
}
