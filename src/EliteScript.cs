/*
 * Fills one reusable battle-preview window for either a normal or hard mission or an elite dungeon
 * stage, then starts the matching battle when the fight button is pressed. Each InitElite overload
 * reads a comma-separated enemy id list and the drop fields from the game's JSON tables, clones
 * the hidden enemy and reward templates into two grids, and wires the close and fight buttons to
 * the handlers for its mode. The clones are kept in enemy_list and reward_list so ClearEnemys can
 * destroy them before the window is refilled or closed. stage_num and mission_num hold the current
 * selection for the click handlers, so those handlers rely on an earlier InitElite call. Elite
 * fights are limited by a daily count; once the free part is spent, extra attempts are priced from
 * ELITE_VIP_COST and confirmed through a dialog.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CYRORIA;


public class EliteScript : MonoBehaviour
{
    /// <summary>
    /// Kind of a previewed drop; it picks the reward icon and, for SET, HERO and PET, the rarity
    /// background.
    /// </summary>
    public enum EliteRewardType {
		EQUIP,
		SET,
		GEM,
        HERO,
        PET,
        CLIP
	}

	/// <summary>
	/// One row of the drop preview: the display name plus, for HERO and PET, a rarity index used
	/// both for the name lookup and for the background sprite.
	/// </summary>
	public class EliteReward {
		public EliteRewardType type;
		public string name;
        public int rare;
	}

	public GameObject EliteWindow;
    public KConnectPanel connectPanel;
	/// <summary>
	/// Hidden template cloned once per enemy; it is deactivated on every init so only the clones
	/// are visible.
	/// </summary>
	public GameObject enemyUnit;
	public GameObject enemyGrid;
	/// <summary>
	/// Hidden template cloned once per reward row, handled the same way as enemyUnit.
	/// </summary>
	public GameObject rewardUnit;
	public GameObject rewardGrid;

	/// <summary>
	/// Clones created by the last init; ClearEnemys destroys them and indexes both lists without a
	/// null check.
	/// </summary>
	private List<GameObject> enemy_list;
	private List<GameObject> reward_list;
    /// <summary>
    /// Selection remembered for the click handlers; the elite overload sets only stage_num.
    /// </summary>
    private int stage_num;
	private int mission_num;
    
    /// <summary>
    /// Gold price of a VIP-bought elite attempt, indexed by half the 1-based purchase number and
    /// capped at the last entry; see GetVipCost.
    /// </summary>
    public static int[] ELITE_VIP_COST = { 40, 80, 160, 320, 640 };

	/// <summary>
	/// Preview for a normal or hard mission. MissionScript.stage_difficulty picks both the data
	/// table and the AP cost shown, so it has to be set before this runs.
	/// </summary>
	public void InitElite(int _stage_num, int _mission_num) {
		stage_num = _stage_num;
		mission_num = _mission_num;

		EliteWindow.SetActive(true);
		enemyUnit.SetActive(false);
		rewardUnit.SetActive(false);

		// 从json数据中获取重要参数
		JsonData data = KGameData.sJSData_MissionData;
		if (MissionScript.stage_difficulty == MissionScript.Difficulty.HARD_STAGE)
		{
			data = KGameData.sJSData_MissionHardData;
            EliteWindow.transform.FindChild("ApValue").GetComponent<UILabel>().text = "" + KGameData.sJsObjData_GameStaticValues["STAGE_BATTLE_HARD_COST"].toInt();
		}
        else
        {
            EliteWindow.transform.FindChild("ApValue").GetComponent<UILabel>().text = "" + KGameData.sJsObjData_GameStaticValues["STAGE_BATTLE_COST"].toInt();
        }

        // enemy_id is a comma-separated list such as "101,102"; int.Parse throws on an empty or
        // non-numeric entry, for example one left by a trailing comma. The raw string is reused
        // later for the battle value.
        string enemy_id = data[_stage_num]["missions"][_mission_num]["enemy_id"].toString();
		string[] ids = enemy_id.Split(',');
		int[] _ids = new int[ids.Length];
		for (int i = 0; i < ids.Length; i++) {
			_ids[i] = int.Parse(ids[i]);
		}

		// Lists are created lazily here because ClearEnemys uses them unconditionally.
		if (enemy_list == null) {
			enemy_list = new List<GameObject>();
		}
		if (reward_list == null) {
			reward_list = new List<GameObject>();
		}

		// Removes the clones of any earlier opening first, so reopening the window does not stack
		// units.
		ClearEnemys();

		for (int i = 0; i < _ids.Length; i++) {
			// One clone per id, named Unit1, Unit2 and so on in list order.
			GameObject unit = (GameObject)GameObject.Instantiate(enemyUnit);
			unit.SetActive(true);
			unit.name = "Unit" + (i + 1);
			unit.transform.localScale = Vector3.one;
			unit.transform.parent = enemyGrid.transform;
			// Set again after parenting, because assigning transform.parent keeps the world scale
			// and changes localScale to compensate for the grid's scale.
			unit.transform.localScale = new Vector3(1, 1, 1);
			unit.transform.localPosition = new Vector3(0, 0, -10);

			enemy_list.Add(unit);
			// The enemy id keys the enemy table, whose hero_id chooses the portrait; the shown
			// name is looked up by the enemy id itself.
			int hero_id = KGameData.sJSData_EnemyData[_ids[i]]["hero_id"].toInt();
			string hero_name = KMulLanguage.sGetEnemyName(_ids[i]);

			unit.transform.FindChild("Hero").FindChild("HeroImg").GetComponent<KIconTextureSprite>().Init(KGameDefine.InventoryType.HERO, hero_id);
			unit.transform.FindChild("HeroName").FindChild("Label").GetComponent<UILabel>().text = hero_name;
		}
		// Lays the clones out only after all of them are parented.
		enemyGrid.GetComponent<UIGrid>().Reposition();

		// Drops are read from the stage entry of the same difficulty table; see GetRewardData.
		List<EliteReward> rewards = GetRewardData(_stage_num, _mission_num, MissionScript.stage_difficulty);

		for (int i = 0; i < rewards.Count; i++) {
			GameObject unit = (GameObject)GameObject.Instantiate(rewardUnit);
			unit.SetActive(true);
			unit.name = "Unit" + (i + 1);
			unit.transform.localScale = Vector3.one;
			unit.transform.parent = rewardGrid.transform;
			unit.transform.localScale = new Vector3(1, 1, 1);
			unit.transform.localPosition = new Vector3(0, 0, -10);

			reward_list.Add(unit);
			unit.transform.FindChild("Name").FindChild("Label").GetComponent<UILabel>().text = rewards[i].name;
			UISprite bg = unit.transform.FindChild("BG").GetComponent<UISprite>();
            // Fallback icon kept if the type matches no case below.
            string sprite_name = "item_icon_set";
			switch (rewards[i].type) {
			case EliteRewardType.SET:
                sprite_name = "item_icon_set";
                // Sets always get the rare_4 background; EQUIP, GEM and CLIP keep whatever
                // background the template carries.
                bg.spriteName = "rare_4";
				break;
			case EliteRewardType.EQUIP:
                sprite_name = "item_icon_equip";
				break;
			case EliteRewardType.GEM:
                sprite_name = "item_icon_gem";
				break;
            case EliteRewardType.HERO:
                sprite_name = "item_icon_hero";
                // Rarity index 0 shows rare_0, 1 shows rare_2, 2 shows rare_3 and 3 shows rare_4;
                // any other value leaves the template background.
                switch (rewards[i].rare)
                {
                    case 0:
                        bg.spriteName = "rare_0";
                        break;
                    case 1:
                        bg.spriteName = "rare_2";
                        break;
                    case 2:
                        bg.spriteName = "rare_3";
                        break;
                    case 3:
                        bg.spriteName = "rare_4";
                        break;
                }
                break;
            case EliteRewardType.PET:
                sprite_name = "item_icon_pet";
                // Pets map only indexes 0 to 2, the same way as heroes.
                switch (rewards[i].rare)
                {
                    case 0:
                        bg.spriteName = "rare_0";
                        break;
                    case 1:
                        bg.spriteName = "rare_2";
                        break;
                    case 2:
                        bg.spriteName = "rare_3";
                        break;
                }
                break;
            case EliteRewardType.CLIP:
                sprite_name = "item_icon_clip";
                break;
			}
            unit.transform.FindChild("Img").GetComponent<UISprite>().spriteName = sprite_name;
		}
		rewardGrid.GetComponent<UIGrid>().Reposition();

		UILabel nameLabel = EliteWindow.transform.FindChild("StageName").FindChild("NameLabel").GetComponent<UILabel>();
		nameLabel.text = KMulLanguage.sGetStageName(_stage_num);

		GameObject closeBtn = EliteWindow.transform.FindChild("MissionPanel").FindChild("BGPanel").FindChild("CloseButton").gameObject;
		// Assigning onClick replaces any handler left by an earlier elite opening of the same
		// window instead of adding a second one.
		UIEventListener.Get(closeBtn).onClick = MissionCloseOnClick;

		EliteWindow.transform.FindChild("MissionPanel").FindChild("BGPanel").FindChild("Title").FindChild("TitleText").GetComponent<UILabel>().text = KMulLanguage.sGetText("S_MISSON_TITLE");

		GameObject fightBtn = EliteWindow.transform.FindChild("FightButton").gameObject;
		fightBtn.transform.FindChild("Label").GetComponent<UILabel>().text = KMulLanguage.sGetText("S_ROB_FIGHT");
		UIEventListener.Get(fightBtn).onClick = MissionFightOnClick;

		EliteWindow.transform.FindChild("MissionPanel").FindChild("LeftLabel").GetComponent<UILabel>().text = KMulLanguage.sGetText("S_MISSION_DROP_TITLE");

		// Puts the stage scene into mission state while this preview is open.
		StageInput.status = StageInput.StageSceneStatus.STATUS_MISSION;


		// 战斗力
		int ratio = data[_stage_num]["missions"][_mission_num]["ratio"].toInt();
		// The battle value is computed from the mission's ratio and the full enemy id string.
		int battleValue = SKHeroData.sGetBattlePoint(ratio, enemy_id);

		EliteWindow.transform.FindChild("BattleValue").GetComponent<UILabel>().text = battleValue + "";
	}

	/// <summary>
	/// Preview for an elite dungeon stage read from the dungeon table; besides enemies and drops it
	/// shows the remaining free and VIP attempts and advances the tutorial.
	/// </summary>
	public void InitElite(int elite_stage) {
        stage_num = elite_stage;
        EliteWindow.SetActive(true);
		enemyUnit.SetActive(false);
		rewardUnit.SetActive(false);


        string enemy_id = KGameData.sJSData_DungeonData[elite_stage]["enemy_id"].toString();
		string[] ids = enemy_id.Split(',');
		int[] _ids = new int[ids.Length];
        // Elite fights show their own AP cost rather than the mission costs.
        EliteWindow.transform.FindChild("ApValue").GetComponent<UILabel>().text = "" + KGameData.sJsObjData_GameStaticValues["STAGE_ELITE_COST"].toInt();
        for (int i = 0; i < ids.Length; i++) {
			_ids[i] = int.Parse(ids[i]);
		}

		if (enemy_list == null) {
			enemy_list = new List<GameObject>();
		}
		if (reward_list == null) {
			reward_list = new List<GameObject>();
		}

		ClearEnemys();

		for (int i = 0; i < _ids.Length; i++) {
			GameObject unit = (GameObject)GameObject.Instantiate(enemyUnit);
			unit.SetActive(true);
			unit.name = "Unit" + (i + 1);
			unit.transform.localScale = Vector3.one;
			unit.transform.parent = enemyGrid.transform;
			unit.transform.localScale = new Vector3(1, 1, 1);
			unit.transform.localPosition = new Vector3(0, 0, -10);

			enemy_list.Add(unit);
			int hero_id = KGameData.sJSData_EnemyData[_ids[i]]["hero_id"].toInt();
			string hero_name = KMulLanguage.sGetEnemyName(_ids[i]);

			unit.transform.FindChild("Hero").FindChild("HeroImg").GetComponent<KIconTextureSprite>().Init(KGameDefine.InventoryType.HERO, hero_id) ;
			unit.transform.FindChild("HeroName").FindChild("Label").GetComponent<UILabel>().text = hero_name;
		}
		enemyGrid.GetComponent<UIGrid>().Reposition();

		// Drops come from the dungeon entry; the reward rendering below matches the mission
		// overload.
		List<EliteReward> rewards = GetRewardData(elite_stage);

		for (int i = 0; i < rewards.Count; i++) {
			GameObject unit = (GameObject)GameObject.Instantiate(rewardUnit);
			unit.SetActive(true);
			unit.name = "Unit" + (i + 1);
			unit.transform.localScale = Vector3.one;
			unit.transform.parent = rewardGrid.transform;
			unit.transform.localScale = new Vector3(1, 1, 1);
			unit.transform.localPosition = new Vector3(0, 0, -10);

			reward_list.Add(unit);
			unit.transform.FindChild("Name").FindChild("Label").GetComponent<UILabel>().text = rewards[i].name;
			UISprite bg = unit.transform.FindChild("BG").GetComponent<UISprite>();
			string sprite_name = "item_icon_set";
			switch (rewards[i].type) {
			case EliteRewardType.SET:
                sprite_name = "item_icon_set";
                bg.spriteName = "rare_4";
				break;
			case EliteRewardType.EQUIP:
                sprite_name = "item_icon_equip";
                break;
			case EliteRewardType.GEM:
                sprite_name = "item_icon_gem";
				break;
            case EliteRewardType.HERO:
                sprite_name = "item_icon_hero";
                switch (rewards[i].rare)
                {
                    case 0:
                        bg.spriteName = "rare_0";
                        break;
                    case 1:
                        bg.spriteName = "rare_2";
                        break;
                    case 2:
                        bg.spriteName = "rare_3";
                        break;
                    case 3:
                        bg.spriteName = "rare_4";
                        break;
                }
                break;
            case EliteRewardType.PET:
                sprite_name = "item_icon_pet";
                switch (rewards[i].rare)
                {
                    case 0:
                        bg.spriteName = "rare_0";
                        break;
                    case 1:
                        bg.spriteName = "rare_2";
                        break;
                    case 2:
                        bg.spriteName = "rare_3";
                        break;
                }
                break;
            case EliteRewardType.CLIP:
                sprite_name = "item_icon_clip";
                break;
            }
            unit.transform.FindChild("Img").GetComponent<UISprite>().spriteName = sprite_name;
		}
		rewardGrid.GetComponent<UIGrid>().Reposition();

		UILabel nameLabel = EliteWindow.transform.FindChild("StageName").FindChild("NameLabel").GetComponent<UILabel>();
		nameLabel.text = KMulLanguage.sGetStageName(elite_stage);

		UILabel ChallengeLabel = EliteWindow.transform.FindChild("Challenge").FindChild("NumLabel").GetComponent<UILabel>();
		// total is the daily elite allowance at the player's VIP level and base the allowance at
		// VIP level 0, so total minus base is the number of attempts only VIP can add.
		int total_challenge_num = KGameData.sJSData_VipData[ValvaVio_Caches.sKCharInfo.mVipLevel]["elite_num"].toInt();
		int base_challenge_num = KGameData.sJSData_VipData[0]["elite_num"].toInt();
		// elite_challenge_num is the count still left today, and free attempts are used up first.
		// Example: base 3, total 5 and 4 left give free 3 - (5 - 4) = 2 and VIP 4 - 2 = 2; with 1
		// left, free is 3 - 4 = -1, clamped to 0, and VIP is 1.
		int left_challenge_num = base_challenge_num - (total_challenge_num - MissionScript.starRewardData[elite_stage].elite_challenge_num);
		if (left_challenge_num < 0)
		{
			left_challenge_num = 0;
		}
		int vip_challenge_num = MissionScript.starRewardData[elite_stage].elite_challenge_num - left_challenge_num;
		// The NGUI color tags [f5ea28] and [-] highlight the two counts.
		ChallengeLabel.text = "今日挑战次数:[f5ea28]" + left_challenge_num + "[-]\nvip挑战购买剩余[f5ea28]" + vip_challenge_num + "[-]次";

        GameObject closeBtn = EliteWindow.transform.FindChild("MissionPanel").FindChild("BGPanel").FindChild("CloseButton").gameObject;
		UIEventListener.Get(closeBtn).onClick = CloseOnClick;
        
        EliteWindow.transform.FindChild("MissionPanel").FindChild("BGPanel").FindChild("Title").FindChild("TitleText").GetComponent<UILabel>().text = KMulLanguage.sGetText("S_ELITE_TITLE");

		GameObject fightBtn = EliteWindow.transform.FindChild("FightButton").gameObject;
		fightBtn.transform.FindChild("Label").GetComponent<UILabel>().text = KMulLanguage.sGetText("S_ROB_FIGHT");
		UIEventListener.Get(fightBtn).onClick = FightOnClick;

		EliteWindow.transform.FindChild("MissionPanel").FindChild("LeftLabel").GetComponent<UILabel>().text = KMulLanguage.sGetText("S_ELITE_DROP_TITLE");

		// 战斗力
		int ratio = KGameData.sJSData_DungeonData[elite_stage]["ratio"].toInt();
		int battleValue = SKHeroData.sGetBattlePoint(ratio, enemy_id);

		EliteWindow.transform.FindChild("BattleValue").GetComponent<UILabel>().text = battleValue + "";

	
        // Finishes the tutorial step that pointed at the elite stage and opens the one pointing at
        // the fight button, so it needs fightBtn already looked up.
        connectPanel.mNewbieTeachManager.TryToCloseNewbieTeachWithPlusStep(KNewbieTeachManager.KNewbieTeach.New_EliteClickStage);
		connectPanel.mNewbieTeachManager.TryToOpenNewbieTeach(KNewbieTeachManager.KNewbieTeach.New_EliteClickFight, fightBtn);


    }

    /// <summary>
    /// Destroys every enemy and reward clone and empties both lists.
    /// </summary>
    private void ClearEnemys() {
        for (int i = 0; i < enemy_list.Count; i++) {
            GameObject o = enemy_list[i];
            // Detaching first matters because Destroy takes effect only at the end of the frame;
            // left under the grid, the dying clones would still be laid out by a Reposition in the
            // same frame.
            o.transform.parent = null;
            GameObject.Destroy(o);
        }
        enemy_list.Clear();

		// Scrolls the reward panel back to its start position so a refilled list does not open at
		// an old scroll offset.
		rewardGrid.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();
		for (int i = 0; i < reward_list.Count; i++)
		{
			GameObject o = reward_list[i];
			o.transform.parent = null;
			GameObject.Destroy(o);
		}
		reward_list.Clear();

    }
    
    /// <summary>
    /// Elite close: destroys the clones, hides the window and returns the stage scene to stage
    /// status.
    /// </summary>
    private void CloseOnClick(GameObject sender) {
        ClearEnemys();
        EliteWindow.SetActive(false);

		StageInput.status = StageInput.StageSceneStatus.STATUS_STAGE;
    }
    /// <summary>
    /// Mission close only destroys the clones and hides the window; StageInput.status is not
    /// changed here.
    /// </summary>
    private void MissionCloseOnClick(GameObject sender) {
        ClearEnemys();
        EliteWindow.SetActive(false);
    }

	/// <summary>
	/// Chooses how an elite fight starts from the stage's remaining count: directly on a free
	/// attempt, after a paid confirmation on a VIP attempt, or not at all.
	/// </summary>
	private void FightOnClick (GameObject sender) {



        // Same free and VIP split as in InitElite; the fight starts directly while free attempts
        // remain.
        if (MissionScript.starRewardData[stage_num].elite_challenge_num > 0)
        {
            int total_challenge_num = KGameData.sJSData_VipData[ValvaVio_Caches.sKCharInfo.mVipLevel]["elite_num"].toInt();
            int base_challenge_num = KGameData.sJSData_VipData[0]["elite_num"].toInt();
            int left_challenge_num = base_challenge_num - (total_challenge_num - MissionScript.starRewardData[stage_num].elite_challenge_num);
            if (left_challenge_num <= 0)
            {
                if (left_challenge_num < 0)
                {
                    left_challenge_num = 0;
                }
                int vip_challenge_num = MissionScript.starRewardData[stage_num].elite_challenge_num - left_challenge_num;
                int cost = GetVipCost(total_challenge_num, base_challenge_num, vip_challenge_num);
                // Confirming calls GotoVipFight, which checks gold again; cancelling does nothing.
                connectPanel.messageDialog.Show("是否花费[ffd700]" + cost + "元宝[-]挑战?", GotoVipFight, CostCancel);
            }
            else
            {
                SKBattleDataManager.StartEliteBattle(connectPanel, stage_num, SKBattleUIMenuResult.MissionResultCallBack, Callback);
            }
        }
        else if (ValvaVio_Caches.sKCharInfo.mVipLevel >= KGameData.sJSData_VipData.Count - 1)
        {
            // Nothing is left and the player is already at the highest VIP level in the table, so
            // there is nothing more to buy.
            connectPanel.mSimpleMessageDialog.SimpleShow("本关精英副本今日挑战次数已经用完");
        }
        else
        {
            // Below the top VIP level, the lack-gold dialog is shown with the elite VIP text.
            connectPanel.messageDialog.ShowLackGold(KMulLanguage.sGetText("S_ELITE_VIP"));
        }
	}

	/// <summary>
	/// Price of the next VIP attempt. total minus base minus vip counts the VIP attempts already
	/// bought today, so _num is the 1-based number of this purchase. Example: total 5, base 3 and
	/// vip 2 give _num 1, index 0, price 40; vip 1 gives _num 2, index 1, price 80. After the
	/// first, each price covers two purchases, 2 and 3, 4 and 5, and so on; from _num 8 the price
	/// is 640 and stays there.
	/// </summary>
	private int GetVipCost(int daily_challenge_num, int daily_challenge_base, int vip_num)
	{
		int _num = daily_challenge_num - daily_challenge_base - vip_num + 1;
		if (_num / 2 >= ELITE_VIP_COST.Length)
		{
			return ELITE_VIP_COST[ELITE_VIP_COST.Length - 1];
		}
		else
		{
			return ELITE_VIP_COST[_num / 2];
		}
	}

	/// <summary>
	/// Recomputes counts and price when the player confirms instead of reusing the values shown in
	/// the dialog, and starts the battle only if gold covers that price.
	/// </summary>
	private void GotoVipFight()
	{
		int total_challenge_num = KGameData.sJSData_VipData[ValvaVio_Caches.sKCharInfo.mVipLevel]["elite_num"].toInt();
		int base_challenge_num = KGameData.sJSData_VipData[0]["elite_num"].toInt();
		int left_challenge_num = base_challenge_num - (total_challenge_num - MissionScript.starRewardData[stage_num].elite_challenge_num);
		if (left_challenge_num < 0)
		{
			left_challenge_num = 0;
		}
		int vip_challenge_num = MissionScript.starRewardData[stage_num].elite_challenge_num - left_challenge_num;
		if (ValvaVio_Caches.sCharData.mGold < GetVipCost(total_challenge_num, base_challenge_num, vip_challenge_num))
		{
			connectPanel.messageDialog.ShowLackGold();
			return;
		}

        SKBattleDataManager.StartEliteBattle(connectPanel, stage_num, SKBattleUIMenuResult.MissionResultCallBack, Callback);
	}

	/// <summary>
	/// Cancel callback for the cost dialog; declining needs no action.
	/// </summary>
	private void CostCancel()
	{
	}

	/// <summary>
	/// Mission fight: passes difficulty 0 for normal and 1 for any other difficulty to the battle
	/// manager.
	/// </summary>
	private void MissionFightOnClick(GameObject sender) {

		if (MissionScript.stage_difficulty == MissionScript.Difficulty.NORMAL_STAGE)
		{
            SKBattleDataManager.StartMissionBattle(connectPanel, stage_num, mission_num, 0, SKBattleUIMenuResult.MissionResultCallBack);
        }else{
         SKBattleDataManager.StartMissionBattle(connectPanel, stage_num, mission_num, 1, SKBattleUIMenuResult.MissionResultCallBack);
		}
	}
	/// <summary>
	/// Handed to StartEliteBattle; when it runs it re-enters the mission screen in elite mode at
	/// normal difficulty.
	/// </summary>
	private void Callback(object obj) {

        MissionScript.EnterMission(MissionScript.StageMode.ELITE, MissionScript.Difficulty.NORMAL_STAGE);
    }
    
    /// <summary>
    /// Builds the elite drop preview from the dungeon entry in the order equip, set, gem, hero,
    /// pet, clip, which is also the display order. A drop field of "-1" means none; otherwise only
    /// the text before the first ';' is used, split on ','.
    /// </summary>
    private List<EliteReward> GetRewardData(int elite_stage) {

		char[] split_1 = { ',' };
		char[] split_2 = {';'};
		List<EliteReward> rewards = new List<EliteReward>();

        string drop_equip = KGameData.sJSData_DungeonData[elite_stage]["drop_equip"].toString();
		if (!drop_equip.Equals("-1")) {
			// Example: "3,5;9" yields two equip rows for ids 3 and 5, each formatted into the
			// random-equip text; the part after ';' is ignored.
			string[] equip_arr = drop_equip.Split(split_2)[0].Split(split_1);
			for (int i = 0; i < equip_arr.Length; i++) {
				EliteReward _reward = new EliteReward();
				_reward.type = EliteRewardType.EQUIP;
				int equip_id = int.Parse(equip_arr[i]);
                _reward.name = KMulLanguage.sGetText("M_ELITE_RANDOM_EQUIP", equip_id);

				rewards.Add(_reward);
			}
		}


		string drop_set = KGameData.sJSData_DungeonData[elite_stage]["drop_set"].toString();
		if (!drop_set.Equals("-1")) {
			string[] set_arr = drop_set.Split(split_2)[0].Split(split_1);
			for (int i = 0; i < set_arr.Length; i++) {
				EliteReward _reward = new EliteReward();
				_reward.type = EliteRewardType.SET;
				int set_id = int.Parse(set_arr[i]);
				// A set id packs a set and a variant: id / 3 indexes SetName and id % 3 picks the
				// suffix. Example: id 7 gives SetName[2] with the S_ELITE_HUO suffix.
				string set_name = KGameDefine.SetName[set_id / 3];
				int jth = set_id % 3;
				if(jth == 0) {
					 set_name +=  KMulLanguage.sGetText("S_ELITE_JIN");
				}else if(jth == 1) {
					set_name +=  KMulLanguage.sGetText("S_ELITE_HUO");
				}else {
					set_name +=  KMulLanguage.sGetText("S_ELITE_TU");
				}
				_reward.name = KMulLanguage.sGetText("M_ELITE_RANDOM_SET", set_name);
				rewards.Add(_reward);
			}
		}

		string drop_gem = KGameData.sJSData_DungeonData[elite_stage]["drop_gem"].toString();
		if (!drop_gem.Equals("-1")) {
			// Only the number of gem entries matters; every entry gets the same generic text.
			string[] gem_arr = drop_gem.Split(split_2)[0].Split(split_1);
			for (int i = 0; i < gem_arr.Length; i++) {
				EliteReward _reward = new EliteReward();
				_reward.type = EliteRewardType.GEM;
				_reward.name = KMulLanguage.sGetText("S_ELITE_RANDOM_GEM");

				rewards.Add(_reward);
			}
		}

        // 添加英雄
		string drop_hero = KGameData.sJSData_DungeonData[elite_stage]["drop_hero"].toString();
        if (!drop_hero.Equals("-1"))
        {
            // Hero drops may hold several groups joined by '#'; each group is cut at ';' and split
            // on ',' like the other fields. Example: "1,2;9#3" yields rarities 1, 2 and 3.
            string[] hero_arr0 = drop_hero.Split('#');

            for(int j = 0; j < hero_arr0.Length; j++)
            {
                string[] hero_arr = hero_arr0[j].Split(split_2)[0].Split(split_1);
                for (int i = 0; i < hero_arr.Length; i++)
                {
                    EliteReward _reward = new EliteReward();
                    _reward.type = EliteRewardType.HERO;
                    // Each value is a rarity index, used for the HeroRareCN name here and for the
                    // background sprite when the row is drawn.
                    _reward.rare = int.Parse(hero_arr[i]);
                    _reward.name = KMulLanguage.sGetText("S_ELITE_RANDOM") + KGameDefine.HeroRareCN[_reward.rare];

                    rewards.Add(_reward);
                }
            }
            
        }
        // 添加宠物
        string drop_pet = KGameData.sJSData_DungeonData[elite_stage]["drop_pet"].toString();
        if (!drop_pet.Equals("-1"))
        {
            string[] pet_arr = drop_pet.Split(split_2)[0].Split(split_1);
            for (int i = 0; i < pet_arr.Length; i++)
            {
                EliteReward _reward = new EliteReward();
                _reward.type = EliteRewardType.PET;
                // Pet values are rarity indexes into PetRareCN.
                _reward.rare = int.Parse(pet_arr[i]);
                _reward.name = KMulLanguage.sGetText("S_ELITE_RANDOM") + KGameDefine.PetRareCN[_reward.rare];

                rewards.Add(_reward);
            }
        }
        // A single clip row is added whenever the key drop_trea_0 exists, whatever its value.
        if(KGameData.sJSData_DungeonData[elite_stage].Contains("drop_trea_0"))
        {
            EliteReward _reward = new EliteReward();
            _reward.type = EliteRewardType.CLIP;
            _reward.name = KMulLanguage.sGetText("S_ELITE_RANDOM_CLIP");

            rewards.Add(_reward);
        }
        return rewards;
	}

	/// <summary>
	/// Mission variant of the drop preview: same parsing and order, but read from the stage entry
	/// of the normal or hard mission table chosen by diff.
	/// </summary>
	private List<EliteReward> GetRewardData(int _stage_num, int _mission_num, MissionScript.Difficulty diff) {
		char[] split_1 = { ',' };
		char[] split_2 = { ';' };
		List<EliteReward> rewards = new List<EliteReward>();

		// 从json数据中获取重要参数
		JsonData data = KGameData.sJSData_MissionData;
		if (diff == MissionScript.Difficulty.HARD_STAGE)
		{
			data = KGameData.sJSData_MissionHardData;
		}
		
		string drop_equip = data[_stage_num]["drop_equip"].toString();
		if (!drop_equip.Equals("-1")) {
			string[] equip_arr = drop_equip.Split(split_2)[0].Split(split_1);
			for (int i = 0; i < equip_arr.Length; i++) {
				EliteReward _reward = new EliteReward();
				_reward.type = EliteRewardType.EQUIP;
				int equip_id = int.Parse(equip_arr[i]);
                _reward.name = KMulLanguage.sGetText("M_ELITE_RANDOM_EQUIP", equip_id);

				rewards.Add(_reward);
			}
		}

		string drop_set = data[_stage_num]["drop_set"].toString();
		if (!drop_set.Equals("-1")) {
			string[] set_arr = drop_set.Split(split_2)[0].Split(split_1);
			for (int i = 0; i < set_arr.Length; i++) {
				EliteReward _reward = new EliteReward();
				_reward.type = EliteRewardType.SET;
				int set_id = int.Parse(set_arr[i]);
				string set_name = KGameDefine.SetName[set_id / 3];
				int jth = set_id % 3;
				if(jth == 0) {
					 set_name +=  KMulLanguage.sGetText("S_ELITE_JIN");
				}else if(jth == 1) {
					set_name +=  KMulLanguage.sGetText("S_ELITE_HUO");
				}else {
					set_name +=  KMulLanguage.sGetText("S_ELITE_TU");
				}
				_reward.name = KMulLanguage.sGetText("M_ELITE_RANDOM_SET", set_name);
				rewards.Add(_reward);
			}
		}

		string drop_gem = data[_stage_num]["drop_gem"].toString();
		if (!drop_gem.Equals("-1")) {
			string[] gem_arr = drop_gem.Split(split_2)[0].Split(split_1);
			for (int i = 0; i < gem_arr.Length; i++) {
				EliteReward _reward = new EliteReward();
				_reward.type = EliteRewardType.GEM;
				_reward.name = KMulLanguage.sGetText("S_ELITE_RANDOM_GEM");

				rewards.Add(_reward);
			}
		}

        // 添加英雄
        string drop_hero = data[_stage_num]["drop_hero"].toString();
        if (!drop_hero.Equals("-1"))
        {
            string[] hero_arr0 = drop_hero.Split('#');

            for (int j = 0; j < hero_arr0.Length; j++)
            {
                string[] hero_arr = hero_arr0[j].Split(split_2)[0].Split(split_1);
                for (int i = 0; i < hero_arr.Length; i++)
                {
                    EliteReward _reward = new EliteReward();
                    _reward.type = EliteRewardType.HERO;
                    _reward.rare = int.Parse(hero_arr[i]);
                    _reward.name = KMulLanguage.sGetText("S_ELITE_RANDOM") + KGameDefine.HeroRareCN[_reward.rare];

                    rewards.Add(_reward);
                }
            }

        }
        // 添加宠物
        string drop_pet = data[_stage_num]["drop_pet"].toString();
        if (!drop_pet.Equals("-1"))
        {
            string[] pet_arr = drop_pet.Split(split_2)[0].Split(split_1);
            for (int i = 0; i < pet_arr.Length; i++)
            {
                EliteReward _reward = new EliteReward();
                _reward.type = EliteRewardType.PET;
                _reward.rare = int.Parse(pet_arr[i]);
                _reward.name = KMulLanguage.sGetText("S_ELITE_RANDOM") + KGameDefine.PetRareCN[_reward.rare];

                rewards.Add(_reward);
            }
        }
        if (data[_stage_num].Contains("drop_trea_0"))
        {
            EliteReward _reward = new EliteReward();
            _reward.type = EliteRewardType.CLIP;
            _reward.name = KMulLanguage.sGetText("S_ELITE_RANDOM_CLIP");

            rewards.Add(_reward);
        }
        return rewards;
	}
}
