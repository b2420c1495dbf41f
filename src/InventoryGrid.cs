using UnityEngine;
using CYRORIA;

/// <summary>
/// An item cell: icon, rarity frame and a corner count.
/// </summary>
public class InventoryGrid : MonoBehaviour
{
	public enum Label_Position
	{
		BOTTOM_RIGHT,
	}

	public KIconTextureSprite mIcon;
	public UISprite mRare;
	public UILabel mCornerLabel;

	/// <summary>The item in an inventory slot (empty if the slot is).</summary>
	public void SetInventoryData(int slot)
	{
		InventoryBase inven = Summer_Cache.inventoryData.GetSlotAt(slot);
		if (inven == null)
		{
			SetInventoryData(KGameDefine.InventoryType.NONE, 0);
			return;
		}
		SetInventoryData(inven.type, inven.id);
	}

	/// <summary>An item object from a reply (type, id, num).</summary>
	public void SetInventoryData(JsonData data)
	{
		InventoryBase inven = new InventoryBase(data);
		SetInventoryData(inven.type, inven.id);
		if (inven.num > 1)
		{
			SetCornerLabel(Label_Position.BOTTOM_RIGHT, inven.num + "");
		}
	}

	public void SetInventoryData(KGameDefine.InventoryType type, int id, int rare = 0)
	{
		mIcon.Init(type, id);
		mRare.spriteName = type == KGameDefine.InventoryType.NONE ? "" : "rare_" + rare;
		mCornerLabel.text = "";
	}

	public void SetCornerLabel(Label_Position pos, string text)
	{
		mCornerLabel.text = text;
	}
}
