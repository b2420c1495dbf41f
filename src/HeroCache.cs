/*
 * Caches a hero list built from a battle list; InitBattleDataArr replaces it wholesale and clears
 * mReloadFlag, which starts true.
 */
using System.Collections.Generic;
using CYRORIA;

public class HeroCache {
	public int now_hero_at;
	public bool mReloadFlag = true;
	private List<SKHeroData> _heroList = new List<SKHeroData> ();

	public SKHeroData GetHeroData(int index) {
		// Negative or too-large indexes return null instead of throwing.
		if (index < 0 || index >= _heroList.Count) {
			return null;
		}
		return _heroList [index];
	}

	public int GetHeroNum() {
		return _heroList.Count;
	}

	public void InitBattleDataArr(JsonData battleList) {
		_heroList.Clear ();
		for (int i = 0; i < battleList.Count; i++) {
			_heroList.Add (new SKHeroData (battleList [i]));
		}
		mReloadFlag = false;
	}
}
