using UnityEngine;

/// <summary>Tournament window (prefab Treasure/SKMatchManager); its content is not in this project.</summary>
public class SKMatchManager : MonoBehaviour, KSubPanelBase
{
    public UIButton btnClose;
    private CommCallback mCloseCallback;

    public static SKMatchManager CreateAndInit(Transform parent)
    {
        GameObject gObj = (GameObject)Instantiate(Resources.Load("Treasure/SKMatchManager"));
        gObj.transform.parent = parent;
        gObj.transform.localPosition = Vector3.zero;
        gObj.transform.localScale = Vector3.one;
        SKMatchManager match = gObj.GetComponent<SKMatchManager>();
        UIEventListener.Get(match.btnClose.gameObject).onClick = match.BtnCloseEvent;
        return match;
    }

    public void OpenPanel(CommCallback closeCallback)
    {
        mCloseCallback = closeCallback;
        gameObject.SetActive(true);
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
}
