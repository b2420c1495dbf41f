/*
 * Controls one hero entry in a battle UI list: shows its icon, tints it grey when dead, moves it,
 * and duplicates it under the same parent.
 */
using UnityEngine;

public class SKBattleUIHeroList : MonoBehaviour {

	public KIconTextureSprite iconHead;
	private Color deadColor = new Color(0.5f, 0.5f, 0.5f);
	private Color aliveColor = new Color(1f, 1f, 1f);

	
	public void SetActive(bool active) {
		this.gameObject.SetActive(active);
	}

	public void SetPos(float x, float y) {
		// Keeps the current depth so only x and y change.
		float z = this.transform.localPosition.z;
		this.transform.localPosition = new Vector3(x, y, z);
	}

	public void SetDead() {
		iconHead.mSprite.color = deadColor;
	}

	public void SetAlive() {
		iconHead.mSprite.color = aliveColor;
	}

	public void InitHeroIcon(int heroId) {
		iconHead.Init(KGameDefine.InventoryType.HERO, heroId);
	}

	public SKBattleUIHeroList CreateClone() {
		GameObject clone = (GameObject) Instantiate (this.gameObject);
		// Local position and scale are copied after reparenting, so the clone matches this entry
		// within the same parent.
		clone.transform.parent = this.transform.parent;
		clone.transform.localPosition = this.transform.localPosition;
		clone.transform.localScale = this.transform.localScale;
		return clone.GetComponent<SKBattleUIHeroList> ();
	}
}
