using System.Collections.Generic;
using CYRORIA;

/// <summary>
/// The player's inventory cache (Summer_Cache.inventoryData). The whole inventory reply holds
/// "inventory" (item objects, see InventoryBase) and "inven_max" (bag size); update replies hold
/// "update_inven" (item objects; num 0 empties the slot).
/// </summary>
public class CharInventoryData
{
	/// <summary>True while the inventory must be fetched again (true until the first fetch).</summary>
	public bool mReloadFlag = true;
	/// <summary>Team heroes as negated hero indexes (0, -1, -2 ...).</summary>
	public List<int> mercinaryList = new List<int>();

	Dictionary<int, InventoryBase> mSlots = new Dictionary<int, InventoryBase>();
	int mMaxSlot;

	public void ZeroData()
	{
		mSlots.Clear();
		mMaxSlot = 0;
	}

	public void IniteInventoryData(JsonData data)
	{
		mMaxSlot = data["inven_max"].toInt();
		for (int i = 0; i < data["inventory"].Count; i++)
		{
			SetSlot(new InventoryBase(data["inventory"][i]));
		}
		mReloadFlag = false;
	}

	public void UpdateInventoryData(JsonData data)
	{
		if (!data.Contains("update_inven"))
		{
			return;
		}
		for (int i = 0; i < data["update_inven"].Count; i++)
		{
			SetSlot(new InventoryBase(data["update_inven"][i]));
		}
	}

	void SetSlot(InventoryBase inven)
	{
		if (inven.num <= 0)
		{
			mSlots.Remove(inven.slot_num);
		}
		else
		{
			mSlots[inven.slot_num] = inven;
		}
	}

	/// <summary>"mercenary" is an array of ints.</summary>
	public void UpdateMercenary(JsonData data)
	{
		mercinaryList.Clear();
		for (int i = 0; i < data.Count; i++)
		{
			mercinaryList.Add(data[i].toInt());
		}
	}

	public bool IsInventoryFull()
	{
		return mSlots.Count >= mMaxSlot;
	}

	public InventoryBase GetSlotAt(int slot)
	{
		InventoryBase inven;
		mSlots.TryGetValue(slot, out inven);
		return inven;
	}

	/// <summary>Chest title from an award string: the single item's name, or a gift-pack name.</summary>
	public static string sGetCustomChestName(string awardData)
	{
		int[][] rows = KDataUtil.sParseAwardData(awardData);
		if (rows.Length == 1)
		{
			return new InventoryBase((KGameDefine.InventoryType)rows[0][0], rows[0][1], rows[0][2]).GetName();
		}
		return "礼包";
	}

	/// <summary>"name ×num" a line for the items of an award string from start on, num times over.</summary>
	public static string sGetAwardText(string awardData, int num = 1, int start = 0)
	{
		string text = "";
		int[][] rows = KDataUtil.sParseAwardData(awardData);
		for (int i = start; i < rows.Length; i++)
		{
			text += (text.Length > 0 ? "\n" : "") + new InventoryBase((KGameDefine.InventoryType)rows[i][0], rows[i][1], rows[i][2]).GetName() + " ×" + rows[i][2] * num;
		}
		return text;
	}
}
