using CYRORIA;

/// <summary>
/// One inventory slot: what sits in it and how many. Item objects from the server carry the same
/// fields: slot_num, type (KGameDefine.InventoryType), id, num.
/// </summary>
public class InventoryBase
{
	public int slot_num;
	public KGameDefine.InventoryType type;
	public int id;
	public int num;

	public InventoryBase(JsonData data)
	{
		slot_num = data.Contains("slot_num") ? data["slot_num"].toInt() : -1;
		type = (KGameDefine.InventoryType)data["type"].toInt();
		id = data["id"].toInt();
		num = data.Contains("num") ? data["num"].toInt() : 1;
	}

	public InventoryBase(KGameDefine.InventoryType _type, int _id, int _num)
	{
		slot_num = -1;
		type = _type;
		id = _id;
		num = _num;
	}

	/// <summary>Display name: hero names from the text table, other kinds by kind and id.</summary>
	public string GetName()
	{
		switch (type)
		{
		case KGameDefine.InventoryType.HERO:
			return KMulLanguage.sGetHeroName(id);
		case KGameDefine.InventoryType.EQUIP:
			return "装备" + id;
		case KGameDefine.InventoryType.CHEST:
			return "宝箱" + id;
		default:
			return "道具" + id;
		}
	}
}
