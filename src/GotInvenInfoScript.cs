using UnityEngine;
using CYRORIA;

/// <summary>
/// Item detail pop-up: icon, name and count; the close button hides it.
/// </summary>
public class GotInvenInfoScript : MonoBehaviour
{
	public KIconTextureSprite mIcon;
	public UILabel mLabel;
	public GameObject mCloseButton;

	public void SetInvenInfo(InventoryBase inven)
	{
		mIcon.Init(inven.type, inven.id);
		mLabel.text = inven.GetName() + " ×" + inven.num;
		UIEventListener.Get(mCloseButton).onClick = Close;
		gameObject.SetActive(true);
	}

	public void SetInvenInfo(JsonData data)
	{
		SetInvenInfo(new InventoryBase(data));
	}

	void Close(GameObject go)
	{
		gameObject.SetActive(false);
	}
}
