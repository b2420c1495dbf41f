using UnityEngine;

/// <summary>
/// Events page "daily top-up" (ActivityType 10): opens only while the reply lists its event among open_module_id.
/// </summary>
public class KActivity_SubPanel_DayDayCharge : MonoBehaviour
{
	public bool Open(CYRORIA.JsonData data)
	{
		for (int i = 0; i < data["open_module_id"].Count; i++)
		{
			if (data["open_module_id"][i].toInt() == (int)KActivity_MainPanel.ActivityType.DayDayCharge)
			{
				gameObject.SetActive(true);
				return true;
			}
		}
		return false;
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}
}
