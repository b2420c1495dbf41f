/// <summary>
/// The inventory fetch (GAME_WHOLE_INVENTORY) that opening a chapter needs.
/// </summary>
public class AttributeScript
{
	/// <summary>True until the inventory is loaded, and again once something marks it for reload.</summary>
	public static bool IsNeedGetNetData()
	{
		return Summer_Cache.inventoryData.mReloadFlag;
	}

	/// <summary>The fetch sends no body.</summary>
	public static string GNID_Get()
	{
		return null;
	}
}
