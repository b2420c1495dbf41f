using UnityEngine;

/// <summary>
/// An item icon with a frame that shows its rarity (sprites rare_0 .. rare_4).
/// </summary>
public class KRareItemIconTextureSprite : MonoBehaviour
{
    public UISprite mSprite;
    public UISprite mRareSprite;

    public void Init(KGameDefine.InventoryType type, int id, int rare)
    {
        mSprite.spriteName = type.ToString().ToLower() + "_" + id;
        mRareSprite.spriteName = "rare_" + rare;
    }
}
