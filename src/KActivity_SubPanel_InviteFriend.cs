using UnityEngine;

/// <summary>
/// Events page "invite a friend" (ActivityType 2): opens only while the reply lists its event among open_module_id.
/// </summary>
public class KActivity_SubPanel_InviteFriend : MonoBehaviour
{
	public bool Open(CYRORIA.JsonData data)
	{
		for (int i = 0; i < data["open_module_id"].Count; i++)
		{
			if (data["open_module_id"][i].toInt() == (int)KActivity_MainPanel.ActivityType.INVITE_FRIEND)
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
