using UnityEngine;

/// <summary>
/// An icon: the sprite is named after the kind and id ("hero_12"); NONE leaves it blank. Art is a
/// placeholder, so the size and the hero clipping change nothing.
/// </summary>
public class KIconTextureSprite : MonoBehaviour
{
	public UISprite mSprite;

	public void Init(KGameDefine.InventoryType type, int id, int size = 0, bool clipHero = false)
	{
		mSprite.spriteName = type == KGameDefine.InventoryType.NONE ? "" : type.ToString().ToLower() + "_" + id;
	}
}
