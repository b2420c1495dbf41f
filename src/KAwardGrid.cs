using UnityEngine;

/// <summary>
/// Reward icons of an award string, one clone of the icon template (KIconTextureSprite + count label) per item.
/// </summary>
public class KAwardGrid : MonoBehaviour
{
	public void SetData(GameObject baseObj, bool flag, string awardData)
	{
		foreach (int[] award in KDataUtil.sParseAwardData(awardData))
		{
			GameObject go = Instantiate(baseObj) as GameObject;
			go.transform.parent = transform;
			go.transform.localScale = Vector3.one;
			go.GetComponent<KIconTextureSprite>().Init((KGameDefine.InventoryType)award[0], award[1]);
			go.GetComponentInChildren<UILabel>().text = "×" + award[2];
		}
		GetComponent<UIGrid>().Reposition();
	}
}
