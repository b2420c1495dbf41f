using UnityEngine;

/// <summary>
/// Base of an inventory cell: an icon and a name. The two-argument InitItem forwards to the virtual
/// one so that a subclass's override runs.
/// </summary>
public class KInventoryItem : MonoBehaviour
{
    public KIconTextureSprite mIconTextureSpr;
    public UILabel mNameLabel;

    void Awake()
    {
        this.SelfInit();
    }

    public virtual void SelfInit()
    {
        this.InitItem(KGameDefine.InventoryType.NONE, 0);
    }

    public void InitItem(KGameDefine.InventoryType invType, int id)
    {
        this.InitItem(invType, id, 0, false);
    }

    public virtual void InitItem(KGameDefine.InventoryType invType, int id, int size, bool clipHero)
    {
        this.mIconTextureSpr.Init(invType, id, size, clipHero);
    }
}
