/*
 * Runs a skill window: a grid of 40 skill boxes, a bar of equip slots with lock overlays, four
 * expertise bars and a hero chooser. The player drags a skill from the grid or from a slot onto a
 * slot. On release, the press handler builds a new slot array, clears duplicates, writes it into
 * the current hero's skill string and marks it for upload. Closing the window then sends every
 * hero's skills to the server, while refresh and slot expansion go through server calls whose
 * callbacks repaint from the caches. InitSkill must run first because it fills the sprite, slot
 * and lock arrays the other handlers index. Newbie-teach steps open and close along the way, and
 * isInNewbie blocks closing, refreshing and slot clicks until the first drop.
 */
using System;
using UnityEngine;
using SimpleJSON;
using System.Text;

public class SkillScript : ModuleWindowBase {
	/// <summary>
	/// Records what the drag cursor was picked up from; NONE means no drag is in progress, so
	/// SkillOnDrag ignores movement.
	/// </summary>
	public enum CursorType : int{
		CURSOR_TYPE_NONE = 0,
		CURSOR_TYPE_TABLE = 1,
		CURSOR_TYPE_SLOT = 2,
	}

	public GameObject _skillWindow;

	/// <summary>
	/// Grid cells: entry i matches skillTable[i] and the box named "SkillBox" + (i + 1).
	/// </summary>
	private GameObject[] _skillSprites;
	/// <summary>
	/// Slot sprites in the order GetComponentsInChildren returns them; the handlers also parse the
	/// index from the "Slot" name, so child order and names must agree.
	/// </summary>
	private GameObject[] _equipedSkill;
	/// <summary>
	/// One lock overlay per slot, found by the name "Lock" + (i + 1); alpha 1 shows the slot as
	/// locked.
	/// </summary>
	private UISprite[] _locks;

	private GameObject _cursorSprite;
	private CursorType _cursorType;
	/// <summary>
	/// Holds a grid index for TABLE drags and a slot index for SLOT drags; -1 when idle.
	/// </summary>
	private int _cursorIndex = -1;

	private string newSlotDataStr;

	public GameObject _changeBtn;
	public GameObject _heroBtns;

	//Reset info objects
	private GameObject _goldImg;
	private GameObject _freeLabel;

	/// <summary>
	/// Set by any drop that changes the slots; the close button then uploads instead of just
	/// leaving.
	/// </summary>
	private bool _needUpdateSkill;

	//Skill Info
	private SkillInfoScript _skill_info;

    //Prompt teach manager
    private bool isInNewbie = false;

	/// <summary>
	/// Static, so it outlives a single instance; it tells whether the 40 boxes already exist under
	/// the grid.
	/// </summary>
	private static bool _windowInitFlag = false;
	public void InitSkill() {
		_cursorSprite = _skillWindow.transform.FindChild("CursorSprite").gameObject;
		_cursorSprite.SetActive(false);
		_skillWindow.SetActive (true);
		_skillWindow.transform.FindChild ("BG").FindChild ("Title").FindChild ("TitleText").GetComponent<UILabel> ().text = KMulLanguage.sGetText ("S_TEXT_TITLE_SKILL");
		UIEventListener.Get (_skillWindow.transform.FindChild ("BG").FindChild ("CloseButton").gameObject).onClick = SkillCloseBtnOnClick;
		SKHeroData heroData = Sky_Caches.heroCache.GetHeroData (Sky_Caches.heroCache.now_hero_at);

		Transform skillGrid = _skillWindow.transform.FindChild ("SkillLayout").FindChild ("SkillGrid");
		// An empty grid means the static flag can't be trusted, so the boxes are built again.
		if (skillGrid.childCount <= 0) {
			_windowInitFlag = false;
		}

		_skillSprites = new GameObject[40];
		if (!_windowInitFlag) {
			UnityEngine.Object skillObj = Resources.Load ("Summer/SkillBox");
			for (int i = 0; i < 40; i++) {
				// Each box is named SkillBox1..SkillBox40 so that the reuse branch and the click
				// handlers can recover the index from the name.
				_skillSprites [i] = (GameObject)Instantiate (skillObj);
				_skillSprites [i].name = "SkillBox" + (i + 1);
				_skillSprites [i].transform.parent = skillGrid;
				_skillSprites [i].transform.localScale = Vector3.one;
				_skillSprites [i].transform.localPosition = Vector3.zero;

				_skillSprites [i].GetComponent<SkillGrid> ().SetGrid (i, Summer_Cache.skillCache.skillTable [i], heroData.GetRecommendSkill ());
				UIEventListener.Get (_skillSprites [i]).onClick = SkillDetailOnClick;
				UIEventListener.Get (_skillSprites [i]).onPress = SkillDragOnPress;
				UIEventListener.Get (_skillSprites [i]).onDrag = SkillOnDrag;
			}
			_windowInitFlag = true;
		} else {

			// On reuse the boxes are only found by name; their listeners were attached when they
			// were created.
			for (int i = 0; i < 40; i++) {
				_skillSprites [i] = skillGrid.FindChild ("SkillBox" + (i + 1)).gameObject;
			}
		}

		if(_skill_info == null){
			_skill_info = _skillWindow.transform.FindChild("SkillInfo").GetComponent<SkillInfoScript>();
		}

		// Needs _skillSprites filled, so it must come after the grid step.
		RepaintSkill ();

		UISprite[] slots = _skillWindow.transform.FindChild("SkillLayout").FindChild("SkillSlotBar").FindChild("Slots").GetComponentsInChildren<UISprite>();
		_equipedSkill = new GameObject[slots.Length];
		GameObject locks = _skillWindow.transform.FindChild("SkillLayout").FindChild("SkillSlotBar").FindChild("Locks").gameObject;
		_locks = new UISprite[slots.Length];
		for(int i = 0; i < _equipedSkill.Length; i++){
			_equipedSkill[i] = slots[i].gameObject;
			_locks[i] = locks.transform.FindChild("Lock" + (i+1)).GetComponent<UISprite>();
			UIEventListener.Get(_equipedSkill[i]).onPress = SkillDragOnPress;
			UIEventListener.Get(_equipedSkill[i]).onDrag = SkillOnDrag;
			UIEventListener.Get(_equipedSkill[i]).onClick = MySkillDetailOnClick;
		}

		if (heroData != null) {
			string skill = heroData.skill;
			int[] slotsData = Summer_Cache.skillCache.SkillSlotStr2Int (skill);
			// Needs _equipedSkill and _locks, so it must come after the slot loop.
			RepaintSkillSlot(slotsData);
		}

        GameObject refreshBtn = _skillWindow.transform.FindChild("SkillLayout").FindChild("SkillSlotBar").FindChild("RefreshButton").gameObject;
        refreshBtn.transform.FindChild("Word").GetComponent<UILabel>().text = "刷 新";
        UIEventListener.Get(refreshBtn).onClick = RefreshBtnOnClick;

		if (_goldImg == null)
			_goldImg = _skillWindow.transform.FindChild ("FreeInfo").FindChild ("GoldImg").gameObject;

		if (_freeLabel == null)
			_freeLabel = _skillWindow.transform.FindChild ("FreeInfo").FindChild ("Word").gameObject;

		int vip_level = ValvaVio_Caches.sKCharInfo.mVipLevel;
		// Free resets left is the VIP row's allowance minus resets used. For example, an allowance
		// of 3 with 1 used shows 2 with the gold icon hidden; at 0 or below the label shows the
		// gold reset cost instead.
		int leftFree = KGameData.sJSData_VipData [vip_level] ["free_skil_reset"].toInt () - Summer_Cache.skillCache.freeNum;
		if (leftFree > 0) {
			//show free num
			_goldImg.SetActive (false);
			_freeLabel.GetComponent<UILabel> ().text = KMulLanguage.sGetText("S_SKILL_FREE_NUM") + leftFree;
		} else {
			//show cost gold
			_goldImg.SetActive (true);
			_freeLabel.GetComponent<UILabel> ().text = KGameData.sJsObjData_GameStaticValues ["SKILL_RESET_COST"].toInt () + "";
		}

        //Newbie Teach
        KCoreManager.GetInst().mConnectPanel.mNewbieTeachManager.TryToCloseNewbieTeachWithPlusStep(KNewbieTeachManager.KNewbieTeach.New_ClickSkill);
        String[] texts = new string[] { KMulLanguage.sGetText("S_SKILL_TEACH1"), KMulLanguage.sGetText("S_SKILL_TEACH2") };
        _connectPanel.mNewbieTeachManager.TryToOpenNewbieTeach(KNewbieTeachManager.KNewbieTeach.New_SkillTeach, texts, null);
        // While this teach step is active, a finger animates from the first owned skill cell to
        // the slot bar.
        if (KNewbieTeachManager.sCheckForTeach(KNewbieTeachManager.KNewbieTeach.New_SkillTeach))
        {
            GuideFinger.SetParentAndLayer(_skillWindow.transform, "GameUI");

            
            Vector3 startPos = new Vector3();
            Vector3 endPos;


            Vector3 slotParentPos = _equipedSkill[0].transform.parent.localPosition;
            Vector3 slotGrandparentPos = _equipedSkill[0].transform.parent.parent.localPosition;
            // Adds the local positions of the slot's parent and grandparent to place the target in
            // window space; z -50 keeps the finger in front.
            endPos = new Vector3(slotParentPos.x + slotGrandparentPos.x, slotParentPos.y + slotGrandparentPos.y, -50);

            
            float gridX = _skillSprites[0].transform.parent.GetComponent<UIGrid>().cellWidth;
            float gridY = _skillSprites[0].transform.parent.GetComponent<UIGrid>().cellHeight;

            for (int i = 0; i < Summer_Cache.skillCache.skillTable.Length; i++)
            {
                // The first cell with a value of 0 or more is taken as an owned skill; if there is
                // none, startPos stays at the zero vector.
                if (Summer_Cache.skillCache.skillTable[i] >= 0)
                {
                    // The grid is laid out as 10 columns. For i = 13, offsetX = 3 * cellWidth and
                    // i / -10 truncates to -1, so offsetY = -cellHeight, one row down.
                    float offestX = (i % 10) * gridX;
                    float offestY = (i / -10) * gridY;

                    Vector3 gridPos = _skillSprites[0].transform.parent.localPosition;
                    startPos = new Vector3(gridPos.x + offestX, gridPos.y + offestY, -50);
                    break;
                }
            }
            GuideFinger.FingerMove(startPos, endPos);
            this.isInNewbie = true;
        }

        KCoreManager.GetInst().mConnectPanel.mNewbieTeachManager.TryToCloseNewbieTeachWithPlusStep(KNewbieTeachManager.KNewbieTeach.New_RefreshSkillClickSkill);
        texts = new string[] { "对现在的技能不满意？试试重置技能吧，当前的技能会重新分配一次。", "注意哟，重置技能的话当前所有武将装备的技能都会被清空哦，记得重新装配一次" };
        _connectPanel.mNewbieTeachManager.TryToOpenNewbieTeach(KNewbieTeachManager.KNewbieTeach.New_RefreshSkillClickDesc, texts, null);

        _skillWindow.GetComponent<UIPanel>().Refresh();
    }
    /// <summary>
    /// Redraws all 40 cells and the four expertise bars from the skill cache for the current hero.
    /// </summary>
    private void RepaintSkill()
    {
        SKHeroData heroData = Sky_Caches.heroCache.GetHeroData(Sky_Caches.heroCache.now_hero_at);
        for (int i = 0; i < 40; i++)
        {
            _skillSprites[i].GetComponent<SkillGrid>().SetGrid(i, Summer_Cache.skillCache.skillTable[i], heroData.GetRecommendSkill());
        }

		UISprite bar1 = _skillWindow.transform.FindChild ("SkillLayout").FindChild ("Atk").FindChild ("Expert_content").GetComponent<UISprite> ();
		UISprite word1 = _skillWindow.transform.FindChild ("SkillLayout").FindChild ("Atk").FindChild ("Word").GetComponent<UISprite> ();
		// Fill is (level + 1) / 5, capped at 1: level 0 gives 0.2, level 4 or more gives 1.0, and
		// level -1 gives 0 and greys the word.
		float val1 = (Summer_Cache.skillCache.skillExpert [0] + 1) / 5.0f;
		if (val1 > 1.0f) val1 = 1.0f;
		if (val1 > 0) {
			word1.color = Color.white;
		} else {
			word1.color = Color.gray;
		}
		bar1.fillAmount = val1;

		// Same calculation for the Def bar using skillExpert[1].
		UISprite bar2 = _skillWindow.transform.FindChild ("SkillLayout").FindChild ("Def").FindChild ("Expert_content").GetComponent<UISprite> ();
		UISprite word2 = _skillWindow.transform.FindChild ("SkillLayout").FindChild ("Def").FindChild ("Word").GetComponent<UISprite> ();
		float val2 = (Summer_Cache.skillCache.skillExpert [1] + 1) / 5.0f;
		if (val2 > 1.0f) {
			val2 = 1.0f;
			word2.color = Color.white;
		}
		if (val2 > 0) {
			word2.color = Color.white;
		} else {
			word2.color = Color.gray;
		}
		bar2.fillAmount = val2;

		// Same calculation for the Asst bar using skillExpert[2].
		UISprite bar3 = _skillWindow.transform.FindChild ("SkillLayout").FindChild ("Asst").FindChild ("Expert_content").GetComponent<UISprite> ();
		UISprite word3 = _skillWindow.transform.FindChild ("SkillLayout").FindChild ("Asst").FindChild ("Word").GetComponent<UISprite> ();
		float val3 = (Summer_Cache.skillCache.skillExpert [2] + 1) / 5.0f;
		if (val3 > 1.0f) {
			val3 = 1.0f;
			word3.color = Color.white;
		}
		if (val3 > 0) {
			word3.color = Color.white;
		} else {
			word3.color = Color.gray;
		}
		bar3.fillAmount = val3;

		// Same calculation for the Spc bar using skillExpert[3].
		UISprite bar4 = _skillWindow.transform.FindChild ("SkillLayout").FindChild ("Spc").FindChild ("Expert_content").GetComponent<UISprite> ();
		UISprite word4 = _skillWindow.transform.FindChild ("SkillLayout").FindChild ("Spc").FindChild ("Word").GetComponent<UISprite> ();
		float val4 = (Summer_Cache.skillCache.skillExpert [3] + 1) / 5.0f;
		if (val4 > 1.0f) {
			val4 = 1.0f;
			word4.color = Color.white;
		}
		if (val4 > 0) {
			word4.color = Color.white;
		} else {
			word4.color = Color.gray;
		}
		bar4.fillAmount = val4;


    }
	/// <summary>
	/// Puts each slot in one of three states: beyond slotNum it is locked and empty, inside it with
	/// a negative entry it is open and empty, otherwise it shows the skill. The hero chooser is
	/// refreshed first.
	/// </summary>
	private void RepaintSkillSlot(int[] slotdata) {
		SetHeroBtnName ();
		for (int i = 0; i < _equipedSkill.Length; i++) {
			// The skill shown in a slot is drawn by a separate SkillGrid under "SlotsData", not by
			// the slot sprite itself.
			SkillGrid skillGrid = _skillWindow.transform.FindChild ("SkillLayout").FindChild ("SkillSlotBar")
				                     .FindChild ("SlotsData").FindChild ("SkillBox" + (i + 1)).GetComponent<SkillGrid> ();
			if (i >= Summer_Cache.skillCache.slotNum) {
				_equipedSkill [i].GetComponent<UISprite> ().spriteName = "29";
				_locks [i].alpha = 1;
				skillGrid.SetGrid ();
			} else if (slotdata [i] < 0) {
				_equipedSkill [i].GetComponent<UISprite> ().spriteName = "29";
				_locks [i].alpha = 0;
				skillGrid.SetGrid ();
			} else {
				UIEventListener.Get(_equipedSkill[i]).onPress = SkillDragOnPress;
				UIEventListener.Get(_equipedSkill[i]).onDrag = SkillOnDrag;
				// Slot entries are grid indices, so the shown value is looked up in skillTable at
				// that index.
				skillGrid.SetGrid (slotdata [i], Summer_Cache.skillCache.skillTable [slotdata [i]]);
				_locks [i].alpha = 0;
			}
		}
	}

	/// <summary>
	/// Clears later duplicates in place and keeps the first occurrence; negative entries are never
	/// compared. Example: [3,5,3,-1] becomes [3,5,-1,-1], because at i = 2 the 3 matches slot 0.
	/// </summary>
	private void CheckSlot(int[] slotdata) {
		for (int i = slotdata.Length - 1; i >= 0; i--) {
			for (int j = i - 1; j >= 0; j--) {
				if (slotdata [i] >= 0 && slotdata [i] == slotdata [j]) {
					slotdata [i] = -1;
					break;
				}
			}
		}
	}

	/// <summary>
	/// True when either the skill cache or the hero cache is flagged for reload.
	/// </summary>
	public static bool IsNeedGetNetData() {
		bool needSkill = Summer_Cache.skillCache.mReloadFlag || Sky_Caches.heroCache.mReloadFlag;
		return needSkill;
	}


	/// <summary>
	/// Both paths end with ChangeWindowStatus(WINDOW_SKILL); the network path first reloads the
	/// caches in its callback.
	/// </summary>
	public void EnterSkill() {
		if (IsNeedGetNetData ()) {
			_connectPanel.Connect (NetAction.GAME_SKILL, GNID_Skill, NCDCallback_Skill);
		} else {
			_attributeManager.ChangeWindowStatus (AttributeManager.WindowStatus.WINDOW_SKILL);
		}
	}
	/// <summary>
	/// Fills the skill cache, hero battle data and mercenary list before the window is opened, so
	/// InitSkill reads fresh data.
	/// </summary>
	public void NCDCallback_Skill(CYRORIA.JsonData jsonData) {
		Summer_Cache.skillCache.GetSkillDataFromNet (jsonData);
		Sky_Caches.heroCache.InitBattleDataArr (jsonData ["battle_list"]);
		Summer_Cache.inventoryData.UpdateMercenary (jsonData ["mercenary"]);

		_attributeManager.ChangeWindowStatus (AttributeManager.WindowStatus.WINDOW_SKILL);
	}
	/// <summary>
	/// Returns null in place of request data.
	/// </summary>
	public static string GNID_Skill() {
		return null;
	}

	/// <summary>
	/// Success and failure do the same thing: close the window and point the teach step at the
	/// first stage button.
	/// </summary>
	public void NCDCallback_Skill_ChangeSlot(CYRORIA.JsonData jsonData) {
        _connectPanel.mNewbieTeachManager.TryToCloseNewbieTeachWithPlusStep(KNewbieTeachManager.KNewbieTeach.New_SkillClose);
        _attributeManager.EnterWindow (AttributeManager.WindowStatus.WINDOW_NONE);
        if (KCoreManager.GetInst().mMisstionScript != null)
        {
            //prompt to click stage
            _connectPanel.mNewbieTeachManager.TryToOpenNewbieTeach(KNewbieTeachManager.KNewbieTeach.New_SkillClickStage, null, KCoreManager.GetInst().mMisstionScript.stage_buttons[0].gameObject, KCoreManager.GetInst().mMisstionScript.StageWindow.transform);
        }
	}

    public void NCDCallback_Skill_ChangeSlot_Failed()
    {
        _connectPanel.mNewbieTeachManager.TryToCloseNewbieTeachWithPlusStep(KNewbieTeachManager.KNewbieTeach.New_SkillClose);
        _attributeManager.EnterWindow(AttributeManager.WindowStatus.WINDOW_NONE);
        if (KCoreManager.GetInst().mMisstionScript != null)
        {
            //prompt to click stage
            _connectPanel.mNewbieTeachManager.TryToOpenNewbieTeach(KNewbieTeachManager.KNewbieTeach.New_SkillClickStage, null, KCoreManager.GetInst().mMisstionScript.stage_buttons[0].gameObject, KCoreManager.GetInst().mMisstionScript.StageWindow.transform);
        }
    }

    /// <summary>
    /// Builds {"update_skill":[{"index":..,"skill":..}, ...]} for each hero in mercinaryList order
    /// and skips heroes with no data. The stored "grid,value;grid,value" string keeps only the part
    /// before each comma: "3,12;-1,-1" is sent as "3;-1". A null or empty skill is sent as "-1".
    /// </summary>
    private string GNID_Skill_ChangeSlot() {

		JSONClass json = new JSONClass ();
		JSONArray dataArr = new JSONArray ();
		int heroNum = Sky_Caches.heroCache.GetHeroNum ();
		for (int i = 0; i < heroNum; i++) {
			JSONClass pDataJson = new JSONClass ();
			// The list holds negated hero indices, as SetHeroBtnName adds them, so an entry of -2
			// gives hero index 2.
			int Index = Summer_Cache.inventoryData.mercinaryList [i] * -1;
			SKHeroData pData = Sky_Caches.heroCache.GetHeroData (Index);
			if (pData != null) {
				pDataJson ["index"].AsInt = Index;
				if (pData.skill == null || pData.skill.Length == 0) {
					pDataJson ["skill"] = "-1";
				} else {
					StringBuilder strBuilder = new StringBuilder (string.Empty);
					string[] tmpData = pData.skill.Split (new char[]{ ';' });
					for (int j = 0; j < tmpData.Length; j++) {
						strBuilder.Append (tmpData [j].Split (new char[]{ ',' }) [0]);
						if (j != tmpData.Length - 1) {
							strBuilder.Append (";");
						}
					}
					pDataJson ["skill"] = strBuilder.ToString ();
				}
				dataArr.Add (pDataJson);
			}
		}
		json.Add ("update_skill", dataArr);
		return json.ToJsonString ();
	}

    /// <summary>
    /// Reloads skills and battle data, then repaints the grid and the current hero's slots. It then
    /// updates character data such as gold before the free/cost label is recomputed.
    /// </summary>
    public void NCDCallback_Skill_Refresh(CYRORIA.JsonData jsonData)
    {
        Summer_Cache.skillCache.GetSkillDataFromNet(jsonData);
		Sky_Caches.heroCache.InitBattleDataArr (jsonData ["battle_list"]);

		RepaintSkill ();
		SKHeroData heroData = Sky_Caches.heroCache.GetHeroData (Sky_Caches.heroCache.now_hero_at);
		if (heroData != null) {
			string skill = heroData.skill;
			int[] slotsData = Summer_Cache.skillCache.SkillSlotStr2Int (skill);
			RepaintSkillSlot (slotsData);
		}

		ValvaVio_Caches.sCharData.InitByJsonData (jsonData);
		int vip_level = ValvaVio_Caches.sKCharInfo.mVipLevel;
		int leftFree = KGameData.sJSData_VipData [vip_level] ["free_skil_reset"].toInt () - Summer_Cache.skillCache.freeNum;
		if (leftFree > 0) {
			//show free num
			_goldImg.SetActive (false);
			_freeLabel.GetComponent<UILabel> ().text = KMulLanguage.sGetText("S_SKILL_FREE_NUM") + leftFree;
		} else {
			//show cost gold
			_goldImg.SetActive (true);
			_freeLabel.GetComponent<UILabel> ().text = KGameData.sJsObjData_GameStaticValues ["SKILL_RESET_COST"].toInt () + "";
		}
        // Reports the reset to Umeng analytics as one purchase at the reset cost.
        Umeng.GA.Buy(KGameDefine.UM_BUY_SKILL_REFRESH, 1, KGameData.sJsObjData_GameStaticValues["SKILL_RESET_COST"].toInt());
    }

    private string GNID_Skill_Refresh()
    {
        return null;
    }
	/// <summary>
	/// Maps a prefix and a 1-based number to a grid index: atk_ gives 0–9, def_ adds 10, asst_ adds
	/// 20, and any other name is read as spc_ plus 30. For example, "def_4" gives 4 - 1 + 10 = 13.
	/// </summary>
	private int SpriteName2Index(string spriteName) {
        int retIndex = 0;
		if(spriteName.IndexOf("atk_") >= 0){
			retIndex = int.Parse(spriteName.Substring("atk_".Length)) - 1;
		}else if(spriteName.IndexOf("def_") >= 0){
			retIndex = int.Parse(spriteName.Substring("def_".Length)) - 1 + 10;
		}else if(spriteName.IndexOf("asst_") >= 0){
			retIndex = int.Parse(spriteName.Substring("asst_".Length)) - 1 + 20;
		}else{
			retIndex = int.Parse(spriteName.Substring("spc_".Length)) - 1 + 30;
		}
		return retIndex;
	}

	/// <summary>
	/// Blocked during the newbie teach. With changes pending, the upload callbacks leave the
	/// window; the flag is cleared as soon as the request is sent, so a later click just leaves.
	/// </summary>
	private void SkillCloseBtnOnClick(GameObject sender) {
        if (isInNewbie)
        {
            _connectPanel.mSimpleMessageDialog.SimpleShow(KMulLanguage.sGetText("S_NOTICE_SKILL_FIN_TEACH"));
            return;
        }
        if (_needUpdateSkill)
        {
            _connectPanel.Connect(NetAction.GAME_SKILL_CHANGE_SLOT, GNID_Skill_ChangeSlot, NCDCallback_Skill_ChangeSlot, NCDCallback_Skill_ChangeSlot_Failed);
            _needUpdateSkill = false;
        }
        else
        {
            _attributeManager.EnterWindow(AttributeManager.WindowStatus.WINDOW_NONE);
        }
	}

	private void SkillDetailOnClick(GameObject sender) {
		// The name "SkillBoxN" gives grid index N - 1.
		int skill_id = int.Parse(sender.name.Substring("SkillBox".Length)) - 1;
		InitDetal(skill_id);
	}

	/// <summary>
	/// A locked slot beyond slotNum offers a purchase if the VIP level allows it, otherwise it
	/// names the VIP level needed; an open slot shows its equipped skill's details.
	/// </summary>
	private void MySkillDetailOnClick(GameObject sender) {
        if (isInNewbie)
        {
            return;
        }
		SKHeroData heroData = Sky_Caches.heroCache.GetHeroData (Sky_Caches.heroCache.now_hero_at);
		if (heroData == null) {
			return;
		}
		int slot_id = int.Parse(sender.name.Substring("Slot".Length)) - 1;
		string skill = heroData.skill;
		int[] slotsData = Summer_Cache.skillCache.SkillSlotStr2Int (skill);
		if (slot_id >= Summer_Cache.skillCache.slotNum) {
			//Expand Slot
			int vip_level = ValvaVio_Caches.sKCharInfo.mVipLevel;
			// skill_slot is the number of slots the VIP row allows and slot_id is 0-based. With
			// skill_slot 5, slot_id 4 can be bought but slot_id 5 cannot.
			if (slot_id < KGameData.sJSData_VipData [vip_level] ["skill_slot"].toInt ()) {
				int cost = KGameData.sJsObjData_GameStaticValues["SKILL_EXTENSION_COST"].toInt();
				if(ValvaVio_Caches.sCharData.mGold < cost){
					// Without enough gold a notice shows the 1-based slot number and the cost;
					// otherwise a confirm dialog calls BuySlotConfirm on OK.
					_connectPanel.mSimpleMessageDialog.SimpleShow (KMulLanguage.sGetText("M_NOTICE_SKILL_BUY_SLOT",new object[]{slot_id+1 , cost}));
				}else{
					_connectPanel.messageDialog.Show (KMulLanguage.sGetText("M_NOTICE_SKILL_CONFIRM" , new object[]{cost}), BuySlotConfirm, FuncNull);
				}
			} else {
				//vip level limit
				int level = vip_level;
				// Scans up from the current VIP level for the first row whose skill_slot exceeds
				// slot_id; if none does, the current level is reported.
				for(int i = vip_level; i < KGameData.sJSData_VipData.Count; i++){
					if(KGameData.sJSData_VipData[i]["skill_slot"].toInt() > slot_id){
						level = i;
						break;
					}
				}
				_connectPanel.messageDialog.ShowLackGold (KMulLanguage.sGetText("M_NOTICE_SKILL_VIP_LIMIT",new object[]{slot_id+1, level}));
			}
		} else {
			if (slotsData [slot_id] >= 0) {
				InitDetal (slotsData [slot_id]);
			}
		}
	}
	private void BuySlotConfirm() {
		_connectPanel.Connect (NetAction.GAME_SKILL_EXPAND, GNID_Expand, NCDCallback_Expand);
	}
	/// <summary>
	/// Cancel handler for the purchase dialog; it does nothing.
	/// </summary>
	private void FuncNull() {
	}
	private string GNID_Expand() {
		return null;
	}
	/// <summary>
	/// Takes the new slotNum from the server and repaints, so the bought slot shows as unlocked.
	/// </summary>
	public void NCDCallback_Expand(CYRORIA.JsonData jsonData) {
		ValvaVio_Caches.sCharData.InitByJsonData (jsonData);
		Summer_Cache.skillCache.slotNum = jsonData ["slot_num"].toInt ();

		SKHeroData heroData = Sky_Caches.heroCache.GetHeroData (Sky_Caches.heroCache.now_hero_at);
		if (heroData != null) {
			string skill = heroData.skill;
			int[] slotsData = Summer_Cache.skillCache.SkillSlotStr2Int (skill);
			RepaintSkillSlot (slotsData);
		}
	}

	/// <summary>
	/// Builds the skill from its grid index, its table value and the expertise levels, and hands it
	/// to the info panel with the current hero.
	/// </summary>
	private void InitDetal(int skill_id) {
		SKSkill skill = SKSkill.CreateSkill (skill_id, Summer_Cache.skillCache.skillTable [skill_id], Summer_Cache.skillCache.skillExpert);
		SKHeroData heroData = Sky_Caches.heroCache.GetHeroData (Sky_Caches.heroCache.now_hero_at);
		_skill_info.SetSkillInfo (skill, heroData);
	}

	/// <summary>
	/// A press (trigger true) picks up a skill onto the cursor; a release works out the drop and
	/// always resets the cursor.
	/// </summary>
	private void SkillDragOnPress(GameObject sender, bool trigger) {
		SKHeroData heroData = Sky_Caches.heroCache.GetHeroData (Sky_Caches.heroCache.now_hero_at);
		if (heroData == null) {
			return;
		}
		if (trigger) {
			bool isAtTable = false;
			string skill = heroData.skill;
			int[] slotsData = Summer_Cache.skillCache.SkillSlotStr2Int (skill);
			for (int i = 0; i < _skillSprites.Length; i++) {
				// Only grid cells with a table value of 0 or more can be picked up; the cursor
				// starts at the sender's position with that skill's sprite.
				if (sender == _skillSprites [i] && Summer_Cache.skillCache.skillTable[i] >= 0) {
					_cursorSprite.SetActive (true);
					_cursorSprite.transform.position = sender.transform.position;
					int index = int.Parse (sender.name.Substring ("SkillBox".Length)) - 1;
					_cursorSprite.GetComponent<UISprite> ().spriteName = SkillGrid.GetSpriteName (index);
					isAtTable = true;
					_cursorIndex = i;
					_cursorType = CursorType.CURSOR_TYPE_TABLE;
					break;
				}
			}
			if (!isAtTable) {
				for (int i = 0; i < _equipedSkill.Length; i++) {
					// A slot can be picked up only if it holds a skill; _cursorIndex then holds
					// the slot index.
					if (sender == _equipedSkill [i] && slotsData [i] >= 0) {
						_cursorSprite.SetActive (true);
						_cursorSprite.transform.position = sender.transform.position;
						int slotIndex = int.Parse (sender.name.Substring ("Slot".Length)) - 1;
						int skillIndex = slotsData [slotIndex];
						_cursorSprite.GetComponent<UISprite> ().spriteName = SkillGrid.GetSpriteName (skillIndex);
						_cursorIndex = i;
						_cursorType = CursorType.CURSOR_TYPE_SLOT;
						break;
					}
				}
			}


		} else {
			bool noChange = true;
			// The drop edits a copy, so slotsData keeps the old layout for comparison.
			int[] newSlotData = new int[7];
			bool changed = false;

			string skill = heroData.skill;
			int[] slotsData = Summer_Cache.skillCache.SkillSlotStr2Int (skill);
			for (int i = 0; i < slotsData.Length; i++) {
				newSlotData [i] = slotsData [i];
			}
			// The drop target is the first slot whose collider overlaps the cursor's collider
			// bounds.
			Bounds bounds = _cursorSprite.GetComponent<BoxCollider> ().bounds;
			for (int i = 0; i < _equipedSkill.Length; i++) {
				if (bounds.Intersects (_equipedSkill [i].GetComponent<BoxCollider> ().bounds)) {
					// Moving to another open slot overwrites that slot and empties the source; a
					// drop on its own slot or on a locked slot changes nothing.
					if (_cursorType == CursorType.CURSOR_TYPE_SLOT) {
						if (_cursorIndex != i) {
							Debug.Log ("now_skill[" + i + "]:" + slotsData [i]);
							if (i < Summer_Cache.skillCache.slotNum) {
								newSlotData [i] = slotsData [_cursorIndex];
								newSlotData [_cursorIndex] = -1;
								changed = true;
							}
						}
					} else if (_cursorType == CursorType.CURSOR_TYPE_TABLE) {
						// A grid drop onto an open slot replaces that slot's content with the grid
						// index.
						if (i < Summer_Cache.skillCache.slotNum) {
							newSlotData [i] = _cursorIndex;
							changed = true;
						}
					}
					// Any overlap counts as landing on the bar, even on a locked or the same slot,
					// so it is not treated as a drop outside.
					noChange = false;
					break;
				}
			}
			// A slot skill released away from every slot is unequipped.
			if (noChange && _cursorType == CursorType.CURSOR_TYPE_SLOT) {
				newSlotData [_cursorIndex] = -1;
				changed = true;
			}
			if (changed) {
				// If the dropped grid skill is already in another slot, the earlier slot keeps it.
				// For example, [7,-1] with grid 7 dropped on slot 1 becomes [7,7], then [7,-1].
				CheckSlot(newSlotData);
				RepaintSkillSlot(slotsData);
				// Writing the string back to the hero means later handlers that re-parse
				// heroData.skill see the new layout; the server only gets it on close.
				newSlotDataStr = SlotData2Str (newSlotData);
				heroData.skill = newSlotDataStr;
				RepaintSkillSlot (newSlotData);
				_needUpdateSkill = true;
                GuideFinger.StopFinger();
                // The first successful drop stops the finger, opens the close-button teach step
                // and lifts the newbie block.
                _connectPanel.mNewbieTeachManager.TryToOpenNewbieTeach(KNewbieTeachManager.KNewbieTeach.New_SkillClose, _skillWindow.transform.FindChild("BG").FindChild("CloseButton").gameObject);
                isInNewbie = false;
			}



			_cursorIndex = -1;
			_cursorSprite.SetActive (false);
			_cursorType = CursorType.CURSOR_TYPE_NONE;
		}
	}

	/// <summary>
	/// Writes each slot as "gridIndex,tableValue", with an empty slot as "-1,-1", joined by ';'.
	/// [3,-1] with skillTable[3] = 12 gives "3,12;-1,-1", the format GNID_Skill_ChangeSlot splits.
	/// </summary>
	private string SlotData2Str(int[] data) {
		StringBuilder strBuilder = new StringBuilder (string.Empty);
		for (int i = 0; i < data.Length; i++) {
			strBuilder.Append (data [i]).Append(",");
			if (data [i] >= 0) {
				strBuilder.Append (Summer_Cache.skillCache.skillTable [data [i]]);
			} else {
				strBuilder.Append ("-1");
			}
			if (i != data.Length - 1) {
				strBuilder.Append (";");
			}
		}
		return strBuilder.ToString ();
	}

	/// <summary>
	/// Moves the cursor to the touch point while something is picked up; local z is set to 0 to
	/// keep it in the panel's plane.
	/// </summary>
	private void SkillOnDrag(GameObject sender, Vector2 delta) {
		if (_cursorType != CursorType.CURSOR_TYPE_NONE) {
			_cursorSprite.transform.position = UICamera.currentCamera.ScreenToWorldPoint (UICamera.currentTouch.pos);
			Vector3 pos = _cursorSprite.transform.localPosition;
			pos.z = 0;
			_cursorSprite.transform.localPosition = pos;
		}
	}

    private void RefreshBtnOnClick(GameObject sender)
    {
        if (isInNewbie)
        {
            return;
        }
        // The level check compares mLevel + 1 with the required level: mLevel 9 against a
        // requirement of 10 passes.
        int userLevel = ValvaVio_Caches.sCharData.mLevel + 1;
        int refreshLevel = KGameData.sJsObjData_GameStaticValues["SKILL_REMOVE_LEVEL"].toInt();
        if (userLevel < refreshLevel)
        {
            _connectPanel.mSimpleMessageDialog.SimpleShow("重置技能需要等级达到" + refreshLevel + "才可以使用");
            return;
        }

        int vip_level = ValvaVio_Caches.sKCharInfo.mVipLevel;
        int freeReset = KGameData.sJSData_VipData[vip_level]["free_skil_reset"].toInt();
        // Gold is checked only once the free resets are used up.
        if (Summer_Cache.skillCache.freeNum >= freeReset && ValvaVio_Caches.sCharData.mGold < KGameData.sJsObjData_GameStaticValues ["SKILL_RESET_COST"].toInt ())
        {
            _connectPanel.messageDialog.ShowLackGold();
            return;
        }

        _connectPanel.Connect(NetAction.GAME_SKILL_REFRESH, GNID_Skill_Refresh, NCDCallback_Skill_Refresh);
    }

    /// <summary>
    /// Shows the hero chooser in place of the change button; CloseHeroBtnsOnClick reverses it.
    /// </summary>
    private void ChangeBtnOnClick(GameObject sender) {
		_heroBtns.SetActive (true);
		_changeBtn.SetActive (false);
	}

	private void CloseHeroBtnsOnClick(GameObject sender) {
		_heroBtns.SetActive (false);
		_changeBtn.SetActive (true);
	}

	/// <summary>
	/// Sets up five hero buttons, each one of three states: a known hero, unknown (within the hero
	/// count but no data), or locked (at or beyond the hero count). It also rebinds the listeners
	/// and hides the chooser.
	/// </summary>
	private void SetHeroBtnName() {
		UIEventListener.Get (_changeBtn).onClick = ChangeBtnOnClick;
		UILabel changeName = _changeBtn.transform.FindChild ("Name").GetComponent<UILabel> ();
		KIconTextureSprite changeIcon = _changeBtn.transform.FindChild ("KIconTextureSprite").GetComponent<KIconTextureSprite>();
		SKHeroData heroData = Sky_Caches.heroCache.GetHeroData (Sky_Caches.heroCache.now_hero_at);
		if (heroData != null) {
			changeName.text = KMulLanguage.sGetHeroName(heroData.hero_id);
			changeIcon.Init (KGameDefine.InventoryType.HERO, heroData.hero_id);
		}

		GameObject mask = _heroBtns.transform.FindChild ("Mask").gameObject;
		UIEventListener.Get (mask).onClick = CloseHeroBtnsOnClick;
		for (int i = 0; i < 5; i++) {
			int heroNo = i + 1;
			GameObject heroBtn = _heroBtns.transform.FindChild ("Hero"+heroNo).gameObject;
			int heroInde = i;
			if (i < Sky_Caches.heroCache.GetHeroNum()) {
				// Extends the list with Count * -1 as needed: at Count 2 it adds -2, so button 3
				// maps to hero index 2.
				if (i >= Summer_Cache.inventoryData.mercinaryList.Count) {
					Summer_Cache.inventoryData.mercinaryList.Add (Summer_Cache.inventoryData.mercinaryList.Count*-1);
				}
				heroInde = Summer_Cache.inventoryData.mercinaryList [i] * -1;
				SKHeroData pHeroData = Sky_Caches.heroCache.GetHeroData (heroInde);
				if (pHeroData != null) {
					UIEventListener.Get (heroBtn).onClick = ChangeHeroOnClick;
					UILabel heroName = heroBtn.transform.FindChild ("Name").GetComponent<UILabel> ();
					KIconTextureSprite heroIcon = heroBtn.transform.FindChild("KIconTextureSprite").GetComponent<KIconTextureSprite>();
					heroName.text = KMulLanguage.sGetHeroName(pHeroData.hero_id);
					heroIcon.Init (KGameDefine.InventoryType.HERO, pHeroData.hero_id);
					
					UISprite unknown = heroBtn.transform.FindChild ("Unknown").GetComponent<UISprite> ();
					UISprite lockSprite = heroBtn.transform.FindChild ("Lock").GetComponent<UISprite> ();
					unknown.alpha = 0;
					lockSprite.alpha = 0;
				} else {
					KIconTextureSprite heroIcon = heroBtn.transform.FindChild("KIconTextureSprite").GetComponent<KIconTextureSprite>();
					heroIcon.Init(KGameDefine.InventoryType.NONE, 0);
					UISprite unknown = heroBtn.transform.FindChild ("Unknown").GetComponent<UISprite> ();
					UISprite lockSprite = heroBtn.transform.FindChild ("Lock").GetComponent<UISprite> ();
					unknown.alpha = 1;
					lockSprite.alpha = 0;
				}
			} else {
				KIconTextureSprite heroIcon = heroBtn.transform.FindChild("KIconTextureSprite").GetComponent<KIconTextureSprite>();
				heroIcon.Init(KGameDefine.InventoryType.NONE, 0);
				UISprite unknown = heroBtn.transform.FindChild ("Unknown").GetComponent<UISprite> ();
				UISprite lockSprite = heroBtn.transform.FindChild ("Lock").GetComponent<UISprite> ();
				unknown.alpha = 0;
				lockSprite.alpha = 1;
			}
		}
		_heroBtns.SetActive (false);
	}
	/// <summary>
	/// now_hero_at changes even when the hero data is missing; only the label and the repaints are
	/// skipped then.
	/// </summary>
	private void ChangeHeroOnClick(GameObject sender) {
		int heroIndex = int.Parse (sender.name.Substring ("Hero".Length)) - 1;
		int heroInde = Summer_Cache.inventoryData.mercinaryList[heroIndex] * -1;
		SKHeroData heroData = Sky_Caches.heroCache.GetHeroData (heroInde);

		Sky_Caches.heroCache.now_hero_at = heroInde;
		SKHeroData nowHeroData = Sky_Caches.heroCache.GetHeroData (Sky_Caches.heroCache.now_hero_at);

		if (nowHeroData != null && heroData != null) {
			UILabel changeName = _changeBtn.transform.FindChild ("Name").GetComponent<UILabel> ();
			KIconTextureSprite changeIcon = _changeBtn.transform.FindChild ("KIconTextureSprite").GetComponent<KIconTextureSprite>();
			changeName.text = KMulLanguage.sGetHeroName(heroData.hero_id);
			changeIcon.Init (KGameDefine.InventoryType.HERO, heroData.hero_id);

			string skill = nowHeroData.skill;
			int[] slotsData = Summer_Cache.skillCache.SkillSlotStr2Int (skill);
			RepaintSkillSlot (slotsData);

			RepaintSkill ();
		}
		// The chooser closes whether or not the switch went through.
		CloseHeroBtnsOnClick (sender);

		_skillWindow.GetComponent<UIPanel> ().Refresh ();
	}
}
