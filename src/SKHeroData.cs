using CYRORIA;

public class SKHeroData {
	public int hero_id;
	public string skill;
	private int _recommendSkill;
	private static JsonData sHeroData;

	// One row of battle_list: hero_id, skill ("id,value;" x 7), recommend_skill (table index, -1 = none).
	public SKHeroData(JsonData data) {
		hero_id = data ["hero_id"].toInt ();
		skill = data ["skill"].toString ();
		_recommendSkill = data ["recommend_skill"].toInt ();
	}

	public int GetRecommendSkill() {
		return _recommendSkill;
	}

	// Rarity from Data/HeroData (row per hero id).
	public static int sGetHeroRare(int heroId) {
		if (sHeroData == null) {
			sHeroData = KGameData.sLoadTable ("HeroData");
		}
		return sHeroData [heroId] ["rare"].toInt ();
	}

	// Sum of (rarity + 1) * 100 over the enemies "12,15,31", scaled by ratio per mille.
	public static int sGetBattlePoint(int ratio, string enemyIds) {
		int point = 0;
		foreach (string id in enemyIds.Split (',')) {
			point += (sGetHeroRare (KGameData.sJSData_EnemyData [int.Parse (id)] ["hero_id"].toInt ()) + 1) * 100;
		}
		return point * ratio / 1000;
	}
}
