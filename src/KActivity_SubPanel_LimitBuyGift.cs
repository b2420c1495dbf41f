using UnityEngine;

/// <summary>
/// Events page "limited gift" (ActivityType 9): opens only while the reply lists its event among open_module_id.
/// </summary>
public class KActivity_SubPanel_LimitBuyGift : MonoBehaviour
{
	public bool Open(CYRORIA.JsonData data)
	{
		for (int i = 0; i < data["open_module_id"].Count; i++)
		{
			if (data["open_module_id"][i].toInt() == (int)KActivity_MainPanel.ActivityType.LimitBuyGift)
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
