/*
 * Builds the treasure screen from its prefab under a parent and wires the close button and element
 * clicks. CreateAndInit must run before OpenPanel, since it supplies the connect panel that
 * OpenPanel uses. Opening sends the list request, and the reply lights the equipped stones.
 */
using UnityEngine;
using CYRORIA;

/// <summary>
/// Treasure screen (prefab Treasure/SKTreasureMain): asks for the player's treasures and lights the element
/// stones of the equipped ones; a stone names its element; its clip button switches to the clip screen.
/// </summary>
public class SKTreasureMain : MonoBehaviour, KSubPanelBase
{
    public KConnectPanel mConnectPanel;
    public UIButton btnClip, btnClose;
    public SKFiveElement fiveElement;
    public UILabel labelElement;
    private CommCallback mCloseCallback;

    public static SKTreasureMain CreateAndInit(KConnectPanel connectPanel, Transform parent)
    {
        GameObject gObj = (GameObject)Instantiate(Resources.Load("Treasure/SKTreasureMain"));
        // Assigning transform.parent keeps the world position, so the local position and scale are
        // reset to sit the panel at the parent's origin at unit scale.
        gObj.transform.parent = parent;
        gObj.transform.localPosition = Vector3.zero;
        gObj.transform.localScale = Vector3.one;
        SKTreasureMain main = gObj.GetComponent<SKTreasureMain>();
        main.mConnectPanel = connectPanel;
        UIEventListener.Get(main.btnClose.gameObject).onClick = main.BtnCloseEvent;
        main.fiveElement.InitCallBack(main.ElementOnClick);
        return main;
    }

    public void InitBtnClipCallEvent(OnClickDelegate callback)
    {
        // Assignment replaces any earlier click handler.
        UIEventListener.Get(btnClip.gameObject).onClick = callback.Invoke;
    }

    public void OpenPanel(CommCallback closeCallback)
    {
        mCloseCallback = closeCallback;
        gameObject.SetActive(true);
        mConnectPanel.Connect(NetAction.GET_TREASURE_LIST, null, NetCallback_GetList);
    }

    /// <summary>
    /// Only hides the panel; the close callback runs only from the close button.
    /// </summary>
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

    // equip: the kind ids of the equipped treasures.
    private void NetCallback_GetList(JsonData data)
    {
        JsonData equip = data["equip"];
        // Each equip entry becomes one Treasure: [3,7] gives two, with ids 3 and 7. An empty array
        // still reaches InitElement.
        Treasure[] arr = new Treasure[equip.Count];
        for (int i = 0; i < arr.Length; ++i)
        {
            arr[i] = new Treasure();
            arr[i].id = equip[i].toInt();
        }
        fiveElement.InitElement(arr);
    }

    private void ElementOnClick(int id)
    {
        // The text key is built from the id: id 2 reads "S_FIVE_ELEMENT_2".
        labelElement.text = KMulLanguage.sGetText("S_FIVE_ELEMENT_" + id);
    }
}
