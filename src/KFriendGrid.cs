/*
 * A friend slot that reuses the inventory item display to show a friend's hero icon and nickname,
 * and reports clicks, passing itself, to whichever callback SetFriendGrid supplied.
 */
using UnityEngine;

public class KFriendGrid : KInventoryItem
{
    [HideInInspector]
    public FriendSimpleInfo mFriendInfo;
    public CommCallbackWithObj mCommCallback;

    public override void SelfInit()
    {
        this.SetToNull();
        UIEventListener.Get(this.gameObject).onClick = this.OnClickProc;
    }

    public void SetFriendGrid(FriendSimpleInfo friendInfo, CommCallbackWithObj callback)
    {
        // mFriendInfo must be set before InitItem, because the non-empty branch reads its
        // nickname.
        this.mFriendInfo = friendInfo;
        this.mCommCallback = callback;
        this.InitItem(KGameDefine.InventoryType.HERO, friendInfo.mHeroID, 120, false);
    }

    public void SetToNull()
    {
        this.InitItem(KGameDefine.InventoryType.NONE, 0);
        // Clearing the callback turns later clicks into no-ops until the slot is filled again.
        this.mCommCallback = null;
        this.transform.FindChild("Background").gameObject.SetActive(false);
    }

    private void OnClickProc(GameObject obj)
    {
        if (this.mCommCallback != null)
        {
            this.mCommCallback(this);
        }
    }

    /// <summary>
    /// 初始化道具, invType= NONE, id = 0 時，為空
    /// </summary>
    /// <param name="invType"></param>
    /// <param name="id"></param>
    /// <param name="size"></param>
    /// <param name="clipHero"></param>
    public override void InitItem(KGameDefine.InventoryType invType, int id, int size, bool clipHero)
    {
        // NONE means an empty slot, so the icon is reset, the name blanked and the background
        // hidden. Any other type shows the icon at the given size with the friend's name and the
        // background.
        if (invType == KGameDefine.InventoryType.NONE)
        {
            this.mIconTextureSpr.Init(invType, 0);
            this.mNameLabel.text = string.Empty;
            this.transform.FindChild("Background").gameObject.SetActive(false);
        }
        else
        {
            this.mIconTextureSpr.Init(invType, id, size, clipHero);
            mNameLabel.text = mFriendInfo.mNickName;
            this.transform.FindChild("Background").gameObject.SetActive(true);
        }
    }
}
