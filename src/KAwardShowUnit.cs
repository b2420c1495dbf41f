/// <summary>
/// The "you got" pop-up for an award string, shown in the connection panel's simple dialog.
/// </summary>
public class KAwardShowUnit
{
	public static void sShowAwardUnit(string awardData)
	{
		KCoreManager.sGetConnectPanel().mSimpleMessageDialog.SimpleShow("获得\n" + CharInventoryData.sGetAwardText(awardData));
	}
}
