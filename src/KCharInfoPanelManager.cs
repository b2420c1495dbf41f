using UnityEngine;

/// <summary>
/// The top-left character panel (portrait, level, AP, money, gold from the cache) and the
/// other-player gear view it holds.
/// </summary>
public class KCharInfoPanelManager : MonoBehaviour
{
	public KEquipView equipView;
	public KIconTextureSprite mIcon;
	public UILabel mLabel_Level;
	public UILabel mLabel_AP;
	public UILabel mLabel_Money;
	public UILabel mLabel_Gold;

	public void InitCharInfoPanelByCache()
	{
		KCharData data = ValvaVio_Caches.sCharData;
		mIcon.Init(KGameDefine.InventoryType.HERO, data.mHeroID);
		mLabel_Level.text = "Lv" + (data.mLevel + 1);
		mLabel_AP.text = data.mAP + "";
		mLabel_Money.text = data.mMoney + "";
		mLabel_Gold.text = data.mGold + "";
	}
}
