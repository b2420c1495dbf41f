/*
 * Drives the stage-select scene. It shows the world map of stage buttons in normal or elite mode,
 * opens a stage's mission grid in normal or hard difficulty, handles mission rewards and star
 * rewards, and runs repeated sweeps of a cleared mission. Progress lives in static fields such as
 * nowMyMaxStage, nowMyMaxMission, starRewardData, nowGotReward, stageNum, missionNum, stage_mode
 * and stage_difficulty, which the static EnterMission can set before the scene loads. Clicks lead
 * to connectPanel.Connect calls; their request builders read the current stage, mission and reward
 * id, and their callbacks update caches and redraw. The sweep loop is paced from Update, one
 * request at a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CYRORIA;
using SimpleJSON;
/// <summary>
/// Awake wires the buttons and builds the map, and Start then runs InitMissionScript. Unity runs
/// Awake before Start, so stage_buttons is already filled when InitMissionScript reads its first
/// entry.
/// </summary>
public class MissionScript : MonoBehaviour
{
	/// <summary>
	/// Seconds Update waits between sweep requests. InitRobProcWindow presets the timer to this
	/// value, so the first request is sent on the next frame.
	/// </summary>
	private const float BATTLE_DELAY_TIME = 1.5f;
	public GameObject			MissionGrid;				//生成Missions的Grid
	public UIDraggablePanel		draggableGrid;				//Grid的DragPanel

	public EliteScript			RobWindow;                  //关卡信息窗体
	public GameObject			RobProcWindow;              //扫荡窗体
	public GameObject			StageWindow;                //关卡窗口
	public GameObject 			MissionWindow;              //关卡内任务窗体
	public GameObject			RewardInfoWindow;			//奖励明细窗体
	GotInvenInfoScript			GotInvenInfoWindow;			//物品查看窗口
	/// <summary>
	/// Zero-based. StageBtnOnClick derives it from a button name, sNextMission writes it, and
	/// GNID_Rob and GNID_Get_Star_Reward send it.
	/// </summary>
	public static int			stageNum		= -1;       //当前正在挑战的Stage
	/// <summary>
	/// Zero-based index within stageNum. MissionFightBtnOnClick and RewardBtnOnClick set it from a
	/// mission cell's name.
	/// </summary>
	public static int			missionNum		= -1;       //当前正在挑战的Mission
	public StageInput			MapInput;                   //世界界面输入脚本
	public KCharInfoPanelManager mCharInfoPanel;            //角色信息的Panel
	public GameObject			mMissionCell;               //Mission单元
	public GameObject			stageTitle;                 //上方标题
	public KConnectPanel		connectPanel;               //链接面板
	public static bool			IsStageInit	= true;         //世界界面是否初始化
	public GameObject			mButton_BackMainScene;      //返回主界面按钮
	public GameObject			mButton_Elite;              //切换至精英本的按钮
	public GameObject			mButton_Rank;               //榜单按钮
	public GameObject			mButton_Team;               //管理我的队伍的按钮
	public GameObject			mButton_Pet;                //管理宠物按钮
	public GameObject			mButton_Skill;              //管理技能按钮
	public GameObject			RankView;                   //排行榜
    public AttributeManager		_attributeManager;          //属性窗口管理器
    public static AttributeManager.WindowStatus windowStatus = AttributeManager.WindowStatus.WINDOW_NONE;               //当前窗口状态

    //战斗相关
	GameObject[]				_missionSprites;			//关卡Sprite
	bool						_isPlusOnPress;				//是否按了 "+" 来增加挑战次数
	bool						_isMinusOnPress;			//是否按了 "-" 来减少挑战次数
	/// <summary>
	/// SetRobNum keeps _robNum at 1 or more. _nowRobNum counts sweep replies received, and Update
	/// ends the run once it reaches _robNum.
	/// </summary>
	int							_robNum;					//扫荡次数
	int							_nowRobNum;					//这一次挑战扫荡的数量
	float						_robNumSecCount;			//计数时间
	bool						_robProcStart;				//是否开始扫荡
	/// <summary>
	/// Keeps at most one sweep request in flight. Update clears it before calling Connect, and
	/// NCDCallback_Rob sets it again unless that reply stops the run.
	/// </summary>
	bool						mConnectOver	= true;		//网络连接已经完成
	int							_gainExp;					//获得的经验值
	int							_gainMoney;					//获得的金钱
	UILabel						_expMoneyLabel;				//经验和金钱的Label
	LevelUpFrameScript			_levelupFrame;				//升级的提示
	GameObject					_got_inven;					//获得的装备
	List<GameObject>			_got_grids;					//获得的Grids

    //世界界面
    public static int nowMyMaxStage = 0;                    //用户当前最大的关卡
	/// <summary>
	/// Mission index reached in the frontier stage nowMyMaxStage; missions after it in that stage
	/// are drawn locked.
	/// </summary>
	public static int nowMyMaxMission = 0;                  //用户当前最大的
    public UIButton[] stage_buttons;                        //世界界面上的Stage按钮
    /// <summary>
    /// Mission reward ids already claimed. NCDCallback_Get_Reward replaces the whole array, and
    /// HasRewardBeenGot treats null as nothing claimed.
    /// </summary>
    public static int[] nowGotReward;
    /// <summary>
    /// Per-stage star totals, reward_got_arr claimed flags and hard_mark_arr flags, indexed by
    /// stage and then by reward or mission.
    /// </summary>
    public static StarRewardData[] starRewardData;
    /// <summary>
    /// Parallel to stage_buttons; InitStageBtn fills it once from each button's Background child,
    /// and stage_button_lights from its Light child.
    /// </summary>
    GameObject[] stage_button_bgs;
    GameObject[] stage_button_lights;
    /// <summary>
    /// False until the first InitStageData builds the grid with LazyReposition; later rebuilds set
    /// repositionNow instead.
    /// </summary>
    bool					mFirstInitGrid;
	public static int     nowMyMaxEliteStage	= 0;
	/// <summary>
	/// Static, so EnterMission can set it before the scene loads and it outlives the scene change.
	/// EliteOnClick toggles it, and InitMap and InitStageBtn draw by it.
	/// </summary>
	public static MissionScript.StageMode stage_mode = StageMode.NORMAL;
	/// <summary>
	/// DiffBtnOnClick switches it. It chooses MissionHardData over MissionData for enemies and
	/// sweep gains, and decides the diff value GNID_Rob sends.
	/// </summary>
	public static MissionScript.Difficulty stage_difficulty = Difficulty.NORMAL_STAGE;
	public EliteScript		eliteWindow;                    //精英本界面
	/// <summary>
	/// InitStageBtn re-parents it under the Hint child of the frontier stage button, and InitMap
	/// hides it in elite mode.
	/// </summary>
	public GameObject		hintPoint;                    //提示点
	/// <summary>
	/// Holds the sweep count controls. RobWindowInit hides it when the selected mission may not be
	/// swept.
	/// </summary>
	public GameObject		robPart;
	/// <summary>
	/// Star reward cells that InitStageData clones from rewardObj, each named "reward" plus its
	/// index so StarRewardInfoOnClick can read the index back.
	/// </summary>
	GameObject[]			_rewardSprites;
	public GameObject		rewardObj;

	/// <summary>
    /// 世界界面的榜单
    /// </summary>
    UIDragPanelContents[] _rank_unit_list;				//存放排行榜元素
    /// <summary>
    /// Character ids of the ranked players, indexed like rank_data; GetPlayerEquipView picks one by
    /// the clicked row.
    /// </summary>
    long[]                _cuid_arr;                    //榜单用户的角色UID

    /// <summary>
    /// Shared by both reward flows. Star-reward clicks store the chest index and mission-reward
    /// clicks store the mission's m_unique_id; the matching GNID_ request builder sends whichever
    /// was stored last.
    /// </summary>
    int _now_reward_id = -1;						//现在点击的奖励的编号
    /// <summary>
    /// Runs MulLanguageInit, registers with KCoreManager and wires the bottom buttons. It then
    /// opens any attribute window requested through the static windowStatus, and clears it so it
    /// opens only once, before drawing the map and stage buttons.
    /// </summary>
    private void Awake()
    {
		MulLanguageInit();
        KCoreManager.inst.mMisstionScript = this;
        // Clearing the cache makes InitStageBtn look the buttons up again under this instance's
        // StageWindow.
        stage_buttons = null;

        UIEventListener.Get(mButton_BackMainScene).onClick = ButtonCallback_BackMainScene;
        UIEventListener.Get(mButton_Elite).onClick = EliteOnClick;
        UIEventListener.Get(mButton_Rank).onClick = RankOnClick;
        UIEventListener.Get(mButton_Team).onClick = TeamOnClick;
        UIEventListener.Get(mButton_Pet).onClick = PetOnClick;
        UIEventListener.Get(mButton_Skill).onClick = SkillOnClick;

        if (windowStatus != AttributeManager.WindowStatus.WINDOW_NONE)
        {
            _attributeManager.EnterWindow(windowStatus);
            windowStatus = AttributeManager.WindowStatus.WINDOW_NONE;
        }
        InitMap();
        InitStageBtn();
    }

	/// <summary>
	/// Labels the stage buttons in the order GetComponentsInChildren returns them, so label i gets
	/// the name of stage i.
	/// </summary>
	void MulLanguageInit()
	{

		UILabel[] stageLabels = StageWindow.transform.FindChild("StagePanel").FindChild("StageBtns").GetComponentsInChildren<UILabel>();
		for (int i=0;i<stageLabels.Length; i++)
		{
			stageLabels[i].text = "[f9e568]"+KMulLanguage.sGetStageName(i);
		}
	
	}
    /// <summary>
    /// 返回到主界面去
    /// </summary>
    /// <param name="obj"></param>
    public void ButtonCallback_BackMainScene(GameObject obj)
    {
        KLoadManager.GoSceneWithLoading(XS_Scene.GAME_MAIN, null, new KNetLoader_ToMainScene());
    }

    /// <summary>
    /// Toggles between the normal and elite map. Entering elite requires the level_limit of dungeon
    /// entry 0. The check compares mLevel with the limit while the message shows limit + 1, the
    /// same offset DiffBtnOnClick applies by adding 1 to mLevel. Leaving elite also resets
    /// difficulty to normal, and both paths then reset, scroll and redraw the map.
    /// </summary>
    private void EliteOnClick(GameObject sender)
    {
		if (stage_mode == StageMode.NORMAL)
		{
			//等级限制
			int lv_limit = KGameData.sJSData_DungeonData[0]["level_limit"].toInt();
			if (ValvaVio_Caches.sCharData.mLevel < lv_limit)
			{
				connectPanel.mSimpleMessageDialog.SimpleShow(KMulLanguage.sGetText("M_ELITE_LIMIT", lv_limit + 1));
				return;
			}

			stage_mode = StageMode.ELITE;

			connectPanel.mNewbieTeachManager.TryToCloseNewbieTeachWithPlusStep(KNewbieTeachManager.KNewbieTeach.New_ClickEliteStage);
			string[] eliteteach = new string[] { 
				KMulLanguage.sGetText("S_ELITE_TEACH1")
			};
			connectPanel.mNewbieTeachManager.TryToOpenNewbieTeach(KNewbieTeachManager.KNewbieTeach.New_EliteClickStage, eliteteach, stage_buttons[0].gameObject);

		} else
		{
			stage_mode = StageMode.NORMAL;
			stage_difficulty = Difficulty.NORMAL_STAGE;
		}
		MapInput.ResetMap();
		// Scrolls to the offset of the highest unlocked stage of the mode, clamped to the last
		// stageOffset entry: with 8 offsets and nowMyMaxStage 10 it uses stageOffset[7]. While the
		// elite tutorial step is pending the map stays at 0, alongside the tutorial opened above
		// that targets stage_buttons[0].
		float dis = 0.0f;
		if (stage_mode == StageMode.NORMAL)
		{
			if (nowMyMaxStage >= StageInput.stageOffset.Length)
			{
				dis = StageInput.stageOffset[StageInput.stageOffset.Length - 1];
			}
			else
			{
				dis = StageInput.stageOffset[nowMyMaxStage];
			}
		}
		else
		{
			if (nowMyMaxEliteStage >= StageInput.stageOffset.Length)
			{
				dis = StageInput.stageOffset[StageInput.stageOffset.Length - 1];
			}
			else
			{
				dis = StageInput.stageOffset[nowMyMaxEliteStage];
			}

			if (KNewbieTeachManager.sCheckForTeach(KNewbieTeachManager.KNewbieTeach.New_EliteClickStage))
			{
				dis = 0;
			}
		}
		MapInput.MoveMap(dis);
		InitMap();
		InitStageBtn();
	}

    /// <summary>
    /// 查看排行榜
    /// </summary>
    /// <param name="sender"></param>
	void RankOnClick(GameObject sender)
	{
		// The rank request carries no query data, since GNID_Null returns null.
		connectPanel.Connect(NetAction.GAME_MISSION_VIEW, new GetNetActionData(GNID_Null), NCDCallback_Get_View);
	}
    /// <summary>
    /// 进入团队界面
    /// </summary>
    /// <param name="sender"></param>
	void TeamOnClick(GameObject sender)
	{
        _attributeManager.EnterWindow(AttributeManager.WindowStatus.WINDOW_INVENTORY);
	}
    /// <summary>
    /// 进入宠物界面
    /// </summary>
    /// <param name="sender"></param>
	void PetOnClick(GameObject sender)
	{
        _attributeManager.EnterWindow(AttributeManager.WindowStatus.WINDOW_PET);
	}
    /// <summary>
    /// 进入技能界面
    /// </summary>
    /// <param name="sender"></param>
	void SkillOnClick(GameObject sender)
	{
        _attributeManager.EnterWindow(AttributeManager.WindowStatus.WINDOW_SKILL);
    }
    /// <summary>
    /// 服务器拉取数据方法 - 需要GET哪些数据
    /// </summary>
    /// <returns></returns>
    string GNID_Null()
    {
        return null;
    }
    /// <summary>
    /// 服务器拉取数据方法 - 得到数据的回调
    /// </summary>
    /// <param name="jsonData"></param>
	private void NCDCallback_Get_View(JsonData jsonData)
	{
		RankView.SetActive(true);
		// Row components are looked up on the first opening and reused afterward.
		if (_rank_unit_list == null)
		{
			_rank_unit_list = RankView.transform.FindChild("DragContent").FindChild("Grid").GetComponentsInChildren<UIDragPanelContents>();
		}
		_cuid_arr = new long[jsonData["rank_data"].Count];
        for (int i = 0; i < _rank_unit_list.Length; i++)
        {			
            if (i < jsonData["rank_data"].Count)
            {
                _cuid_arr[i] = jsonData["rank_data"][i]["char_uid"].toLong();
                _rank_unit_list[i].gameObject.SetActive(true);
                int rank_num = jsonData["rank_data"][i]["rank"].toInt();
                string rank_word = KGameDefine.GRAY_WORD + rank_num;
                if (rank_num == 1)
                {
                    rank_word = KGameDefine.YELLOW_WORD + "1st[-]";
                }
                else if (rank_num == 2)
                {
                    rank_word = KGameDefine.LABEL_COLOR_MONEY + "2nd[-]";
                }
                else if (rank_num == 3)
                {
                    rank_word = KGameDefine.ORANGE_WORD + "3rd[-]";
                }
                _rank_unit_list[rank_num - 1].transform.FindChild("Rank").GetComponent<UILabel>().text = rank_word;

                if (jsonData["rank_data"][i]["char_uid"].toLong() == ValvaVio_Caches.sLoginCharInfo.char_uid)
                {
                    _rank_unit_list[rank_num - 1].transform.FindChild("Name").GetComponent<UILabel>().text = KGameDefine.LABEL_COLOR_GOLD + jsonData["rank_data"][i]["name"].toString();
                }
                else
                {
                    _rank_unit_list[rank_num - 1].transform.FindChild("Name").GetComponent<UILabel>().text = KGameDefine.BLUE_WORD + jsonData["rank_data"][i]["name"].toString();
                }
                _rank_unit_list[rank_num - 1].transform.FindChild("Level").GetComponent<UILabel>().text = string.Empty;

                _rank_unit_list[rank_num - 1].transform.FindChild("KIconTextureSprite").GetComponent<KIconTextureSprite>().Init(KGameDefine.InventoryType.HERO, jsonData["rank_data"][i]["hero_id"].toInt());
                int stage_num = jsonData["rank_data"][i]["stage"].toInt();
                int mission_num = jsonData["rank_data"][i]["mission"].toInt();
                string stage_word = KMulLanguage.sGetStageName(stage_num) + (mission_num + 1);
                _rank_unit_list[rank_num - 1].transform.FindChild("Result").GetComponent<UILabel>().text = stage_word;
                UIEventListener.Get(_rank_unit_list[rank_num - 1].gameObject).onClick = GetPlayerEquipView;
            }
            else
            {
                _rank_unit_list[i].gameObject.SetActive(false);
            }
        }
        UIEventListener.Get(RankView.transform.FindChild("BG").FindChild("CloseButton").gameObject).onClick = CloseRankViewOnClick;
        RankView.transform.FindChild("_TalkComps").FindChild("_Talk").GetComponent<UILabel>().text = KMulLanguage.sGetText("S_MISSION_RANK");
        RankView.GetComponent<UIPanel>().Refresh();
        // The same status the stage and mission windows set; CloseRankViewOnClick sets it back to
        // STATUS_STAGE.
        StageInput.status = StageInput.StageSceneStatus.STATUS_MISSION;
    }
    /// <summary>
    /// 查看RankGrid中 - 特定角色的装备 - 回调
    /// </summary>
    /// <param name="sender"></param>
    void GetPlayerEquipView(GameObject sender)
    {
        // The row index comes from the row's position in the grid. For example, with cellHeight
        // 100 and localPosition.y = -300, row = 300 / 100 = 3. The y value is cast to int before
        // dividing, so fractions are dropped first.
        int height = (int)sender.transform.parent.GetComponent<UIGrid>().cellHeight;

        int row = (int)sender.transform.localPosition.y / height * -1;

        if (KCoreManager.GetInst().mCharInfoPanelManager != null)
        {
            KCoreManager.GetInst().mCharInfoPanelManager.equipView.InitEquipView(_cuid_arr[row]);
        }   
    }
    /// <summary>
    /// 关闭RankView
    /// </summary>
    /// <param name="sender"></param>
    void CloseRankViewOnClick(GameObject sender)
    {
        RankView.SetActive(false);
        StageInput.status = StageInput.StageSceneStatus.STATUS_STAGE;
    }
    /// <summary>
    /// 初始化世界面的Stage的BG颜色
    /// </summary>
    void InitMap()
    {
        UISprite[] bgSprites = StageWindow.transform.FindChild("StagePanel").FindChild("StageBG").GetComponentsInChildren<UISprite>();
        for (int i = 0; i < bgSprites.Length; ++i)
        {
			if (stage_mode == StageMode.NORMAL)
			{
				bgSprites[i].color = Color.white;
				hintPoint.SetActive(true);
			}
			else
			{
				bgSprites[i].color = new Color(255.0f/255.0f,125.0f/255.0f,245.0f/255.0f);
				hintPoint.SetActive(false);
			}
        }
		UISprite elitenamesprite = mButton_Elite.transform.FindChild("Background").GetComponent<UISprite>();
		if (stage_mode == StageMode.NORMAL)
		{
			elitenamesprite.spriteName = "18";
		}
		else
		{
			elitenamesprite.spriteName = "17";
		}
		elitenamesprite.MakePixelPerfect();		
    }
    private void Start()
    {
        InitMissionScript();
        if (KCoreManager.sGetConnectPanel() != null)
        {
            KCoreManager.sGetConnectPanel().tempNoticePanel.OpenPanel(ValvaVio_Caches.sTempNoticeContent);
        }
    }
    /// <summary>
    /// 从其他场景进入该场景的初始化
    /// </summary>
    public void InitMissionScript()
    {
        mCharInfoPanel.InitCharInfoPanelByCache();
		KLoadManager.sSetCameraFadeOut();
		KDebug.InitKCoreManagerAssetLoader(this);

        // 任务窗口不可见
        MissionWindow.SetActive(false);
        _robProcStart = false;

        connectPanel.messageDialog.CloseDialogInst();
		connectPanel.mSimpleMessageDialog.Close(null);

		// Uses the first stage button as the tutorial target, which needs InitStageBtn to have
		// filled stage_buttons during Awake.
		GameObject stageButton = stage_buttons[0].gameObject;
		connectPanel.mNewbieTeachManager.TryToCloseNewbieTeachWithPlusStep(KNewbieTeachManager.KNewbieTeach.New_ClickStageIcon);
		connectPanel.mNewbieTeachManager.TryToOpenNewbieTeach(KNewbieTeachManager.KNewbieTeach.New_ClickStage, null, stageButton, StageWindow.transform);
		string[] tuojiao = new string[] { 
			"困难模式开启了，现在就去挑战看看吧"
		};
		connectPanel.mNewbieTeachManager.TryToOpenNewbieTeach(KNewbieTeachManager.KNewbieTeach.New_HardModeClickStage, tuojiao, stageButton, StageWindow.transform);
		tuojiao = new string[] { 
			"技能刷新开启了，现在就去看看吧"
		};
		connectPanel.mNewbieTeachManager.TryToOpenNewbieTeach(KNewbieTeachManager.KNewbieTeach.New_RefreshSkillClickAttribute, tuojiao, mButton_Team, StageWindow.transform);

		// While a stage-click tutorial step is pending the scene is put in STATUS_MISSION before
		// the stage input is reset.
		if (KNewbieTeachManager.sCheckForTeach(KNewbieTeachManager.KNewbieTeach.New_ClickStage) || KNewbieTeachManager.sCheckForTeach(KNewbieTeachManager.KNewbieTeach.New_ClickStageIcon))
		{
			StageInput.status = StageInput.StageSceneStatus.STATUS_MISSION;
		}
        MapInput.ResetStageInput();

        if (!KNewbieTeachManager.sCheckForTeach(KNewbieTeachManager.KNewbieTeach.New_ClickStage) && !KNewbieTeachManager.sCheckForTeach(KNewbieTeachManager.KNewbieTeach.New_SkillClickStage)
			&& !KNewbieTeachManager.sCheckForTeach(KNewbieTeachManager.KNewbieTeach.New_HardModeClickStage))
		{
            MapInput.ResetMap();

            //设置stageCamera的位置
            float dis = 0.0f;
			if (stage_mode == StageMode.NORMAL)
			{
				if (nowMyMaxStage >= StageInput.stageOffset.Length)
				{
					dis = StageInput.stageOffset[StageInput.stageOffset.Length - 1];
				}
				else
				{
					dis = StageInput.stageOffset[nowMyMaxStage];
				}
			}
			else
			{
				if (nowMyMaxEliteStage >= StageInput.stageOffset.Length)
				{
					dis = StageInput.stageOffset[StageInput.stageOffset.Length - 1];
				}
				else
				{
					dis = StageInput.stageOffset[nowMyMaxEliteStage];
				}				
			}
            MapInput.MoveMap(dis);
		}

		string[] eliteteach = new string[] { 
			KMulLanguage.sGetText("S_ELITE_TEACH2")
		};
		connectPanel.mNewbieTeachManager.TryToOpenNewbieTeach(KNewbieTeachManager.KNewbieTeach.New_ClickEliteStage, eliteteach, mButton_Elite.gameObject);
    }
    //=====出击部分
    void Update()
    {
        if (_isMinusOnPress || _isPlusOnPress)
        {
            RobNumSecUpdate();
        }

        if (_robProcStart && mConnectOver)
        {
            if (_nowRobNum >= _robNum)
            {
                GameObject stopBtn = RobProcWindow.transform.FindChild("RobProcPanel").FindChild("CtrlBoard").FindChild("StopButton").gameObject;
                RobProcStopOnClick(stopBtn);
            }
            else
            {
                // The timer only advances while no request is pending, so the 1.5 seconds count
                // from the previous reply, not from the previous send.
                _robNumSecCount += Time.deltaTime;
				if (_robNumSecCount >= BATTLE_DELAY_TIME)
				{
                    _robNumSecCount = 0;
                    // Cleared before Connect so no second request goes out before NCDCallback_Rob
                    // answers; on failure Rob_Failed ends the run.
                    mConnectOver = false;
                    connectPanel.Connect(NetAction.GAME_MISSION_ROB, new GetNetActionData(GNID_Rob), NCDCallback_Rob, Rob_Failed);
                }
            }
        }
    }
    /// <summary>
    /// 初始化世界界面Sprite状态
    /// </summary>
    public void InitStageBtn()
    {
        if (stage_buttons == null)
        {
            stage_buttons = StageWindow.transform.FindChild("StagePanel").FindChild("StageBtns").GetComponentsInChildren<UIButton>();
            stage_button_lights = new GameObject[stage_buttons.Length];
            stage_button_bgs = new GameObject[stage_buttons.Length];
            for (int i = 0; i < stage_buttons.Length; ++i)
            {
                stage_button_lights[i] = stage_buttons[i].transform.FindChild("Light").gameObject;
                stage_button_bgs[i] = stage_buttons[i].transform.FindChild("Background").gameObject;
            }
        }
		if (stage_mode == MissionScript.StageMode.NORMAL)
		{
			for (int i = 0; i < stage_buttons.Length; ++i)
			{
				stage_button_bgs[i].SetActive(true);
				if (i <= nowMyMaxStage)
				{
					stage_buttons[i].KSetIsEnable(true);
					UIEventListener.Get(stage_buttons[i].gameObject).onClick = StageBtnOnClick;
					if (i == nowMyMaxStage)
					{
						hintPoint.transform.parent = stage_buttons[i].transform.FindChild("Hint");
					}
				}
				else
				{
					stage_buttons[i].KSetIsEnable(false);
				}
				stage_button_lights[i].SetActive(false);
			}
		}
		else
		{
			for (int  i =  0 ; i < stage_buttons.Length ; ++i)
			{
				stage_buttons[i].KSetIsEnable(true);
				int lv_limit = KGameData.sJSData_DungeonData[i]["level_limit"].toInt();
				if (i <= nowMyMaxEliteStage && i <= nowMyMaxStage && ValvaVio_Caches.sCharData.mLevel >= lv_limit)
				{
					stage_button_bgs[i].SetActive(true);
					stage_button_lights[i].SetActive(true);
				}
				else
				{
					stage_button_bgs[i].SetActive(false);
					stage_button_lights[i].SetActive(false);
				}
				UIEventListener.Get(stage_buttons[i].gameObject).onClick = EliteBtnOnClick;
			}
		}
    }

	/// <summary>
	/// Reads the stage index from the button name, so "Stage3" gives 2. The checks run in order:
	/// normal progress, then elite progress, then level. The first one that fails shows its
	/// message, naming the previous stage for the progress checks; only when all pass does the
	/// elite window open.
	/// </summary>
	private void EliteBtnOnClick(GameObject sender)
	{
		int realstage = int.Parse(sender.name.Substring("Stage".Length)) - 1;
		int lv_limit = KGameData.sJSData_DungeonData[realstage]["level_limit"].toInt();
		if (realstage > nowMyMaxStage)
		{
			string stagestring_pre = KMulLanguage.sGetStageName(realstage - 1);
			connectPanel.mSimpleMessageDialog.SimpleShow(KMulLanguage.sGetText("M_ELITE_STAGE_LIMIT", stagestring_pre));
			return;
		}

		if (realstage > nowMyMaxEliteStage)
		{
			string stagestring_pre = KMulLanguage.sGetStageName(realstage - 1);
			connectPanel.mSimpleMessageDialog.SimpleShow(KMulLanguage.sGetText("M_ELITE_ELITE_LIMIT", stagestring_pre));
			return;
		}
		
		if (ValvaVio_Caches.sCharData.mLevel < lv_limit)
		{
			connectPanel.mSimpleMessageDialog.SimpleShow(KMulLanguage.sGetText("M_ELITE_LEVEL_LIMIT", lv_limit + 1));
			return;
		}
        StageInput.status = StageInput.StageSceneStatus.STATUS_MISSION;
		eliteWindow.InitElite(realstage);
	}
    /// <summary>
    /// Stage按钮的回调委托
    /// </summary>
    /// <param name="sender"></param>
    void StageBtnOnClick(GameObject sender)
    {
        StageInput.status = StageInput.StageSceneStatus.STATUS_MISSION;
        string btnName = sender.name;
        stageNum = int.Parse(btnName.Substring("Stage".Length)) - 1;
        EnterStageWindow();

    }
    /// <summary>
    /// 进入Stage窗口方法
    /// </summary>
    void EnterStageWindow()
    {
        if (AttributeScript.IsNeedGetNetData())
        {
            connectPanel.Connect(NetAction.GAME_WHOLE_INVENTORY, new GetNetActionData(AttributeScript.GNID_Get), NCDCallback_Get_Attribute);
        }
        else
        {
            InitStageData();
        }
    }
    /// <summary>
    /// 服务器拉取数据方法 - 得到数据的回调
    /// </summary>
    /// <param name="jsonData"></param>
    public void NCDCallback_Get_Attribute(JsonData jsonData)
    {
        Summer_Cache.inventoryData.ZeroData();
        Summer_Cache.inventoryData.IniteInventoryData(jsonData);
        Sky_Caches.heroCache.InitBattleDataArr(jsonData["battle_list"]);

        EnterStageWindow();
    }
    /// <summary>
    /// 完成从数据到显示对象的拼接
    /// </summary>
    void InitStageData()
    {
		if (stageNum == nowMyMaxStage)
		{
			stage_difficulty = Difficulty.NORMAL_STAGE;
		}
        if (_got_inven == null)
        {
            _got_inven = RobProcWindow.transform.FindChild("RobProcPanel").FindChild("CtrlBoard").FindChild("GotInven").gameObject;
        }
        _got_inven.SetActive(false);
        if (_got_grids == null)
        {
            _got_grids = new List<GameObject>();
        }
        if (stageNum >= 0)
        {
            MissionWindow.SetActive(true);

            //初始化Grid的数量
            UIDragPanelContents[] originalItems = MissionGrid.GetComponentsInChildren<UIDragPanelContents>();
            if (originalItems.Length > 0)
            {
                for (int i = 0; i < originalItems.Length; i++)
                {
                    Destroy(originalItems[i].gameObject);
                }
            }
            if (draggableGrid.gameObject.activeSelf)
            {
                draggableGrid.ResetPosition();
            }
			// The template is active while cloning so every clone starts active; it is hidden
			// again after the loop.
			int missions_num = KGameData.sJSData_MissionData[stageNum]["mission_num"].toInt();
			_missionSprites = new GameObject[missions_num];
            mMissionCell.gameObject.SetActive(true);
            for (int i = 0; i < missions_num; i++)
            {
				_missionSprites[i] = (GameObject)Instantiate(mMissionCell);
                _missionSprites[i].name = "MissionSprite" + (i + 1);
                _missionSprites[i].transform.parent = MissionGrid.transform;
                _missionSprites[i].transform.localScale = Vector3.one;
                _missionSprites[i].transform.localPosition = new Vector3(0.0f, 0.0f, -30.0f);

                KIconTextureSprite heroPic = _missionSprites[i].transform.FindChild("Hero").FindChild("HeroImg").GetComponent<KIconTextureSprite>();
                MissionSpriteBase sBase = _missionSprites[i].GetComponent<MissionSpriteBase>();
                sBase.BossSymbol.SetActive(false);
                sBase.NowMission.SetActive(false);
                GameObject heroNamePlate = _missionSprites[i].transform.FindChild("HeroName").gameObject;
                UILabel heroName = heroNamePlate.GetComponentInChildren<UILabel>();
                heroNamePlate.SetActive(false);
				if (stage_difficulty == Difficulty.NORMAL_STAGE)
				{
					UIButton rewardBtn = _missionSprites[i].transform.FindChild("RewardButton").GetComponent<UIButton>();
					// A negative m_unique_id means the mission has no reward, so its button is
					// hidden. Claimed ids come from nowGotReward. An unclaimed reward on the
					// frontier stage at or past the current mission only gets a view label,
					// matching the check with which RewardBtnOnClick disables the get button.
					int rewardid = KGameData.sJSData_MissionData[stageNum]["missions"][i]["m_unique_id"].toInt();
					if (rewardid < 0)
					{
						//没有奖励
						rewardBtn.gameObject.SetActive(false);
					}
					else if (HasRewardBeenGot(rewardid))
					{
						rewardBtn.KSetIsEnable(false);
						rewardBtn.transform.FindChild("Label").GetComponent<UILabel>().text = KMulLanguage.sGetText("S_HAS_GOT");
					}
					else
					{
						rewardBtn.KSetIsEnable(true);
						UIEventListener.Get(rewardBtn.gameObject).onClick = RewardBtnOnClick;
						rewardBtn.transform.FindChild("Label").GetComponent<UILabel>().text = KMulLanguage.sGetText("S_TRAINING_GET");
						if (stageNum >= nowMyMaxStage && i >= nowMyMaxMission)
						{
							rewardBtn.transform.FindChild("Label").GetComponent<UILabel>().text = "查看";
						}
					}

					//设置关卡(免疫，Boss部分)
					if (stageNum < nowMyMaxStage)
					{
						UIEventListener.Get(_missionSprites[i]).onClick = MissionFightBtnOnClick;
						string enemy_id_string = KGameData.sJSData_MissionData[stageNum]["missions"][i]["enemy_id"].toString();
						string[] enemy_id_tmp = enemy_id_string.Split(',');
						int enemy_tmp_id = int.Parse(enemy_id_tmp[enemy_id_tmp.Length - 1]);
						int hero_id = KGameData.sJSData_EnemyData[enemy_tmp_id]["hero_id"].toInt();
						heroPic.Init(KGameDefine.InventoryType.HERO, hero_id);
					   
						string hero_name = KMulLanguage.sGetEnemyName(enemy_tmp_id);
						if (hero_name.Contains("兵") == false)
						{
							heroNamePlate.SetActive(true);
							heroName.text = hero_name;
						}
					}
					else if (i <= nowMyMaxMission)
					{
						//设置关卡(免疫，Boss部分)
						string enemy_id_string = KGameData.sJSData_MissionData[stageNum]["missions"][i]["enemy_id"].toString();
						string[] enemy_id_tmp = enemy_id_string.Split(',');
						int enemy_tmp_id = int.Parse(enemy_id_tmp[enemy_id_tmp.Length - 1]);
						int hero_id = KGameData.sJSData_EnemyData[enemy_tmp_id]["hero_id"].toInt();
						string hero_name = KMulLanguage.sGetEnemyName(enemy_tmp_id); 

						UIEventListener.Get(_missionSprites[i]).onClick = MissionFightBtnOnClick;

						if (i == nowMyMaxMission)
						{
							_missionSprites[i].transform.FindChild("BG2").gameObject.SetActive(false);
						}
						heroPic.Init(KGameDefine.InventoryType.HERO, hero_id);

						if (i == nowMyMaxMission)
						{
							sBase.NowMission.SetActive(true);
						}
						if (!hero_name.Contains("兵"))
						{
							heroNamePlate.SetActive(true);
							heroName.text = hero_name;
						}

					}
					else
					{
						_missionSprites[i].transform.FindChild("BG").GetComponent<UISprite>().spriteName = "5";
						_missionSprites[i].transform.FindChild("BG2").gameObject.SetActive(false);
						heroNamePlate.SetActive(false);
						string enemy_id_string = KGameData.sJSData_MissionData[stageNum]["missions"][i]["enemy_id"].toString();
						string[] enemy_id_tmp = enemy_id_string.Split(',');
						int enemy_tmp_id = int.Parse(enemy_id_tmp[enemy_id_tmp.Length - 1]);
						string hero_name = KMulLanguage.sGetEnemyName(enemy_tmp_id);
						if (!hero_name.Contains("兵"))
						{
							sBase.BossSymbol.SetActive(true);
						}
					}
				}
				else
				{
					//获取Boss的名字
					string enemy_id_string = KGameData.sJSData_MissionHardData[stageNum]["missions"][i]["enemy_id"].toString();
					string[] enemy_id_tmp = enemy_id_string.Split(',');
					int enemy_tmp_id = int.Parse(enemy_id_tmp[enemy_id_tmp.Length - 1]);
					int hero_id = KGameData.sJSData_EnemyData[enemy_tmp_id]["hero_id"].toInt();
					string hero_name = KMulLanguage.sGetEnemyName(enemy_tmp_id);
					UIButton rewardBtn = _missionSprites[i].transform.FindChild("RewardButton").GetComponent<UIButton>();
					rewardBtn.gameObject.SetActive(false);
					if (stageNum < nowMyMaxStage) {
						UIEventListener.Get(_missionSprites[i]).onClick = MissionFightBtnOnClick;
						if (!starRewardData[stageNum].hard_mark_arr[i])
						{
							_missionSprites[i].transform.FindChild("BG2").gameObject.SetActive(false);
						}
						heroPic.Init(KGameDefine.InventoryType.HERO, hero_id);
					
					
						if (!hero_name.Contains("兵"))
						{
							heroNamePlate.SetActive(true);
							heroName.text = hero_name;
						}
					}
					else if (i <= nowMyMaxMission)
					{
						UIEventListener.Get(_missionSprites[i]).onClick = MissionFightBtnOnClick;
						
						if (!starRewardData[stageNum].hard_mark_arr[i])
						{
							_missionSprites[i].transform.FindChild("BG2").gameObject.SetActive(false);
						}
						heroPic.Init(KGameDefine.InventoryType.HERO, hero_id);
					
					
						if (!hero_name.Contains("兵"))
						{
							heroNamePlate.SetActive(true);
							heroName.text = hero_name;
						}
					}
					else 
					{
						_missionSprites[i].transform.FindChild("BG").GetComponent<UISprite>().spriteName = "5";
						_missionSprites[i].transform.FindChild("BG2").gameObject.SetActive(false);
						heroNamePlate.SetActive(false);
						
						if (!hero_name.Contains("兵"))
						{
							sBase.BossSymbol.SetActive(true);
						}
					}
				}
            }
			// The first build uses LazyReposition; later rebuilds set repositionNow so the grid
			// re-lays the new cells.
			if (!mFirstInitGrid)
			{
				MissionGrid.GetComponent<UIGrid>().LazyReposition();
				mFirstInitGrid = true;
			}
			else
			{
				MissionGrid.GetComponent<UIGrid>().repositionNow = true;
			}
            if (draggableGrid.gameObject.activeSelf)
            {
                draggableGrid.ResetPosition();
            }

			//重置当前进行中的Sprite位置：
			if (KNewbieTeachManager.sCheckForTeach(KNewbieTeachManager.KNewbieTeach.New_ClickStage) == false
				&& KNewbieTeachManager.sCheckForTeach(KNewbieTeachManager.KNewbieTeach.New_HardModeClickStage) == false)
			{
				if (stageNum == nowMyMaxStage)
				{
					UIDraggablePanel panel = MissionGrid.transform.parent.GetComponent<UIDraggablePanel>();
					int now_mission_row = nowMyMaxMission / 4;
					int max_mission_row = missions_num / 4;
					if (now_mission_row >= max_mission_row)
					{
						now_mission_row = max_mission_row - 1;
					}
					else if (now_mission_row < 0)
					{
						now_mission_row = 0;
					}
					float scrollY = now_mission_row * 242.0f;
					if (scrollY > 0)
					{
						panel.MoveRelative(new Vector3(0, scrollY, 0));
					}
				}
			}

            mMissionCell.gameObject.SetActive(false);

            MissionWindow.transform.FindChild("StarReward").FindChild("MyStar").FindChild("StarNum").GetComponent<UILabel>().text = starRewardData[stageNum].star_num + "";
            GameObject diff_button = MissionWindow.transform.FindChild("StarReward").FindChild("MyStar").FindChild("DiffButton").gameObject;
			UIEventListener.Get(diff_button).onClick = DiffBtnOnClick;
			UILabel diff = MissionWindow.transform.FindChild("StarReward").FindChild("MyStar").FindChild("Difficulty").GetComponent<UILabel>();
			UISprite backGround = MissionWindow.transform.FindChild("MissionPanel").FindChild("BGPanel").FindChild("BG_Inner").GetComponent<UISprite>();
			// The difficulty label names the current mode, and the difficulty button is labelled
			// with the other mode.
			if (stage_difficulty == Difficulty.NORMAL_STAGE)
			{
				diff.text = "普通模式";
				diff_button.transform.FindChild("Label").GetComponent<UILabel>().text = "困难模式";
				backGround.spriteName = "frame_gege_blue";
				backGround.color = Color.white;
			}
			else 
			{
				diff.text = "困难模式";
				diff_button.transform.FindChild("Label").GetComponent<UILabel>().text = "普通模式";
				backGround.spriteName = "ngui_button";
				backGround.color = new Color(90.0f / 255.0f, 0, 0, 1);
			}
			//星级奖励
			int REWARD_LENGTH = KGameData.sJSData_StartReward[stageNum].Count;
            _rewardSprites = new GameObject[REWARD_LENGTH];
			GameObject RewradGrid = MissionWindow.transform.FindChild("StarReward").FindChild("RewradScroll").FindChild("RewardGrids").gameObject;

			UIDragPanelContents[] old_rewarditems = RewradGrid.GetComponentsInChildren<UIDragPanelContents>();
			if (old_rewarditems.Length > 0)
			{
				for (int i = 0 ; i < old_rewarditems.Length ; i ++)
				{
					// Detached before Destroy because Unity removes objects only at the end of the
					// frame. Otherwise the Reposition below would still lay out the old cells.
					old_rewarditems[i].transform.parent = null;
					Destroy(old_rewarditems[i].gameObject);
				}
			}

            for (int i = 0; i < _rewardSprites.Length; i++)
            {
                _rewardSprites[i] = (GameObject)Instantiate(rewardObj);
                _rewardSprites[i].SetActive(true);
                _rewardSprites[i].name = "reward" + i;
                _rewardSprites[i].transform.parent = RewradGrid.transform;
                _rewardSprites[i].transform.localScale = Vector3.one;
                _rewardSprites[i].transform.localPosition = new Vector3(0.0f, 0.0f, -30.0f);
                int need_Start = KGameData.sJSData_StartReward[stageNum][i]["need"].toInt();
                //设置星级奖励
                _rewardSprites[i].transform.FindChild("Name").GetComponent<UILabel>().text = KGameData.sJSData_StartReward[stageNum][i]["name"].toString();
                _rewardSprites[i].transform.FindChild("StarNum").GetComponent<UILabel>().text = "×" + need_Start;
                UISprite chest = _rewardSprites[i].transform.FindChild("ChestImg").GetComponent<UISprite>();
                // Chest art is picked by position: the first is low, the second medium and every
                // later one high. A chest is drawn white once the stage's stars reach its need,
                // and gray before that.
                if (i == 0)
                {
                    chest.spriteName = "chest_low";
                }
                else if (i == 1)
                {
                    chest.spriteName = "chest_medium";
                }
                else 
                {
                    chest.spriteName = "chest_high";
                }
                if (starRewardData[stageNum].star_num >= need_Start)
                {
                    chest.color = Color.white;
                }
                else
                {
                    chest.color = Color.gray;
                }
                UIButton rewardBtn = _rewardSprites[i].transform.FindChild("RewardButton").GetComponent<UIButton>();
                // An unclaimed reward stays clickable with or without enough stars and opens
                // StarRewardInfoOnClick under a claim or view label. A claimed reward's button is
                // disabled.
                if (!starRewardData[stageNum].reward_got_arr[i])
                {
                    UIEventListener.Get(rewardBtn.gameObject).onClick = StarRewardInfoOnClick;
                    if (starRewardData[stageNum].star_num >= need_Start)
                    {
                        rewardBtn.transform.FindChild("Label").GetComponent<UILabel>().text = "领 取";
                    }
                    else
                    {
                        rewardBtn.transform.FindChild("Label").GetComponent<UILabel>().text = "查 看";
                    }
                }
                else
                {
                    rewardBtn.KSetIsEnable(false);
                    rewardBtn.transform.FindChild("Label").GetComponent<UILabel>().text = "已领取";
                }
            }
            RewradGrid.GetComponent<UIGrid>().Reposition();

			// Tutorial branch. The frontier stage gets the hard-mode explanation, and a stage with
			// enough stars for its unclaimed first chest points at that chest's button. Any other
			// stage points at the difficulty button.
			if (stageNum == nowMyMaxStage)
			{
				connectPanel.mNewbieTeachManager.TryToCloseNewbieTeachWithPlusStep(KNewbieTeachManager.KNewbieTeach.New_HardModeClickStage, 96);
				string[] tuojiao = new string[] { 
					"困难模式下会得到更多的星星，关卡奖励也不一样哦",
					"对了！困难模式需要当前关卡全部通关之后才可以开启，加油吧"
				};
				connectPanel.mNewbieTeachManager.TryToOpenNewbieTeach(KNewbieTeachManager.KNewbieTeach.New_HardModeDesc, tuojiao, null);
			}else if (starRewardData[stageNum].star_num >=
				KGameData.sJSData_StartReward[stageNum][0]["need"].toInt() && !starRewardData[stageNum].reward_got_arr[0])
			{
				connectPanel.mNewbieTeachManager.TryToCloseNewbieTeachWithPlusStep(KNewbieTeachManager.KNewbieTeach.New_HardModeClickStage, 93);
				connectPanel.mNewbieTeachManager.TryToOpenNewbieTeach(KNewbieTeachManager.KNewbieTeach.New_HardModeGetStarReward, new string[] { "现在星星数量足够领取第一个奖励了，我们来收取一下吧" }, _rewardSprites[0].transform.FindChild("RewardButton").gameObject);
			}else
			{
				connectPanel.mNewbieTeachManager.TryToCloseNewbieTeachWithPlusStep(KNewbieTeachManager.KNewbieTeach.New_HardModeClickStage, 95);
				connectPanel.mNewbieTeachManager.TryToOpenNewbieTeach(KNewbieTeachManager.KNewbieTeach.New_HardModeClickDiffBtn, null, diff_button);
			}
			connectPanel.mNewbieTeachManager.TryToCloseNewbieTeachWithPlusStep(KNewbieTeachManager.KNewbieTeach.New_ClickStage);

			// The tutorial focus reads _missionSprites[0] and then _missionSprites[1], so the
			// stage must have at least two missions.
			GameObject focusObj = _missionSprites[0];
			connectPanel.mNewbieTeachManager.TryToOpenNewbieTeach(KNewbieTeachManager.KNewbieTeach.New_EnterMission, focusObj);

			connectPanel.mNewbieTeachManager.TryToCloseNewbieTeachWithPlusStep(KNewbieTeachManager.KNewbieTeach.New_SkillClickStage);
			focusObj = _missionSprites[1];
			connectPanel.mNewbieTeachManager.TryToOpenNewbieTeach(KNewbieTeachManager.KNewbieTeach.New_SkillEnterMission, focusObj);
        }
		IsStageInit = false;
		InitMap();
		MissionWindow.GetComponent<UIPanel>().Refresh();
    }

    /// <summary>
    /// Opens the detail window for a star chest. The index comes from the parent cell's name, so
    /// "reward2" gives 2, but during the star-reward tutorial step it is always 0. The index is
    /// stored in _now_reward_id for the claim, and the get button is enabled only when the stage's
    /// stars reach need and the chest is unclaimed.
    /// </summary>
    void StarRewardInfoOnClick(GameObject sender)
    {
        RewardInfoWindow.SetActive(true);
        string btnName = sender.transform.parent.name;
        int startRewardId = 0;
		if (KNewbieTeachManager.sCheckForTeach(KNewbieTeachManager.KNewbieTeach.New_HardModeGetStarReward))
		{
			startRewardId = 0;
		}else
		{
			startRewardId = int.Parse(btnName.Substring("reward".Length));
		}
		_now_reward_id = startRewardId;
        UIButton getBtn = RewardInfoWindow.transform.FindChild("Undraggable").FindChild("GetButton").GetComponent<UIButton>();
        getBtn.transform.FindChild("Label").GetComponent<UILabel>().text = KMulLanguage.sGetText("S_ROB_GET");
        UIEventListener.Get(getBtn.gameObject).onClick = GetStarRewardBtnOnClick;

        if (starRewardData[stageNum].star_num < KGameData.sJSData_StartReward[stageNum][_now_reward_id]["need"].toInt() ||
            starRewardData[stageNum].reward_got_arr[_now_reward_id])
        {
            getBtn.KSetIsEnable(false);
        }
        else
        {
            getBtn.KSetIsEnable(true);
        }
        
        string m_award_data = KGameData.sJSData_StartReward[stageNum][startRewardId]["data"].toString();
        GameObject closeBtn = RewardInfoWindow.transform.FindChild("Undraggable").FindChild("CloseButton").gameObject;
        UIEventListener.Get(closeBtn).onClick = RewardWindowClose;
        UILabel awardInfo = RewardInfoWindow.transform.FindChild("DragInfo").FindChild("Content").FindChild("InfoLabel").GetComponent<UILabel>();
        awardInfo.text = string.Empty;
        ChestContainScript chestEffectController = RewardInfoWindow.transform.FindChild("DragInfo").FindChild("ChestContain").GetComponent<ChestContainScript>();
        chestEffectController.SetContains(1, 0, m_award_data);
        RewardInfoWindow.transform.FindChild("DragInfo").GetComponent<UIDraggablePanel>().ResetPosition();

		connectPanel.mNewbieTeachManager.TryToCloseNewbieTeachWithPlusStep(KNewbieTeachManager.KNewbieTeach.New_HardModeGetStarReward);
		connectPanel.mNewbieTeachManager.TryToOpenNewbieTeach(KNewbieTeachManager.KNewbieTeach.New_HardModeGetReward, null, getBtn.gameObject);
    }

	/// <summary>
	/// Toggles the difficulty and rebuilds the mission window. The level check compares mLevel + 1
	/// with FB_HARD_LEVEL, so mLevel 19 passes a requirement of 20. The tutorial step opens next,
	/// and then the frontier stage refuses the switch. The window is hidden during the rebuild, and
	/// its panels are refreshed afterward.
	/// </summary>
	void DiffBtnOnClick(GameObject sender)
	{
		//检测玩家等级
		int nowUserLevel = ValvaVio_Caches.sCharData.mLevel + 1;
		int requireLevel = KGameData.sJsObjData_GameStaticValues["FB_HARD_LEVEL"].toInt();
		if (nowUserLevel < requireLevel)
		{
			connectPanel.mSimpleMessageDialog.SimpleShow("等级达到" + requireLevel + "级才可开启困难模式");
			return;
		}

		
		string[] tuojiao = new string[] { 
			"困难模式下会得到更多的星星，关卡奖励也不一样哦，现在就试试吧"
		};
		connectPanel.mNewbieTeachManager.TryToCloseNewbieTeachWithPlusStep(KNewbieTeachManager.KNewbieTeach.New_HardModeClickDiffBtn);
		connectPanel.mNewbieTeachManager.TryToOpenNewbieTeach(KNewbieTeachManager.KNewbieTeach.New_HardModeDesc, tuojiao, null);
		
		if (stageNum == nowMyMaxStage)
		{
			//当前章节困难模式未激活
			connectPanel.mSimpleMessageDialog.SimpleShow("完成全部关卡才可以进入困难模式哦");
			return;
		}

		if (stage_difficulty == Difficulty.NORMAL_STAGE)
		{
			stage_difficulty = Difficulty.HARD_STAGE;
		}
		else
		{
			stage_difficulty = Difficulty.NORMAL_STAGE;
		}

		//刷新界面
		MissionWindow.SetActive(false);
		InitStageData();
		MissionWindow.GetComponent<UIPanel>().Refresh();
		draggableGrid.panel.Refresh();
	}

    /// <summary>
    /// Re-checks the stars and the claimed flag for the stored _now_reward_id, and sends the claim
    /// only if both pass.
    /// </summary>
    void GetStarRewardBtnOnClick(GameObject sender)
    {
        if (starRewardData[stageNum].star_num < KGameData.sJSData_StartReward[stageNum][_now_reward_id]["need"].toInt())
        {
            connectPanel.mSimpleMessageDialog.SimpleShow("本关卡星数不足，多多挑战获得更多星星吧");
            return;
        }
        if (starRewardData[stageNum].reward_got_arr[_now_reward_id])
        {
            connectPanel.mSimpleMessageDialog.SimpleShow("已经领取过");
            return;
        }
        connectPanel.Connect(NetAction.GAME_STAR_RWARD_GET, new GetNetActionData(GNID_Get_Star_Reward), NCDCallback_Get_Star_Reward);

    }

    /// <summary>
    /// Marks the chest claimed in starRewardData and disables its cell button. It then shows the
    /// award from the chest's data and refreshes character data from the reply.
    /// </summary>
    void NCDCallback_Get_Star_Reward(JsonData jsonData)
    {
        RewardInfoWindow.SetActive(false);

        Summer_Cache.inventoryData.UpdateInventoryData(jsonData);
        starRewardData[stageNum].reward_got_arr[_now_reward_id] = true;

        UIButton rewardBtn = _rewardSprites[_now_reward_id].transform.FindChild("RewardButton").GetComponent<UIButton>();
        rewardBtn.transform.FindChild("Label").GetComponent<UILabel>().text = "已领取";
        rewardBtn.KSetIsEnable(false);
		Summer_Cache.inventoryData.mReloadFlag	= true;
        string m_award_data = KGameData.sJSData_StartReward[stageNum][_now_reward_id]["data"].toString();
		KAwardShowUnit.sShowAwardUnit(m_award_data);
        ValvaVio_Caches.sCharData.InitByJsonData(jsonData);

		connectPanel.mNewbieTeachManager.TryToCloseNewbieTeachWithPlusStep(KNewbieTeachManager.KNewbieTeach.New_HardModeGetReward);
		connectPanel.mNewbieTeachManager.TryToOpenNewbieTeach(KNewbieTeachManager.KNewbieTeach.New_HardModeClickDiffBtn, null, MissionWindow.transform.FindChild("StarReward").FindChild("MyStar").FindChild("DiffButton").gameObject);
    }

    /// <summary>
    /// Sends the chest index with the current stage.
    /// </summary>
    string GNID_Get_Star_Reward()
    {
        JSONClass req = new JSONClass();
        req["reward_id"].AsInt = _now_reward_id;
        req["stage"].AsInt = stageNum;
        return req.ToJsonString();
    }

    /// <summary>
    /// 领取奖励的回调
    /// </summary>
    /// <param name="sender"></param>
    void RewardBtnOnClick(GameObject sender)
    {
        RewardInfoWindow.SetActive(true);
        string btnName = sender.transform.parent.name;
        missionNum = int.Parse(btnName.Substring("MissionSprite".Length)) - 1;
        UIButton getBtn = RewardInfoWindow.transform.FindChild("Undraggable").FindChild("GetButton").GetComponent<UIButton>();
        getBtn.transform.FindChild("Label").GetComponent<UILabel>().text = KMulLanguage.sGetText("S_ROB_GET");
        UIEventListener.Get(getBtn.gameObject).onClick = GetRewardBtnOnClick;
        if (stageNum == nowMyMaxStage && missionNum >= nowMyMaxMission)
        {
            getBtn.KSetIsEnable(false);
        }
        else
        {
            getBtn.KSetIsEnable(true);
        }

        _now_reward_id = KGameData.sJSData_MissionData[stageNum]["missions"][missionNum]["m_unique_id"].toInt();
        string m_award_data = KGameData.sJSData_MissionData[stageNum]["missions"][missionNum]["m_award_data"].toString();
        GameObject closeBtn = RewardInfoWindow.transform.FindChild("Undraggable").FindChild("CloseButton").gameObject;
        UIEventListener.Get(closeBtn).onClick = RewardWindowClose;
        UILabel awardInfo = RewardInfoWindow.transform.FindChild("DragInfo").FindChild("Content").FindChild("InfoLabel").GetComponent<UILabel>();
        awardInfo.text = string.Empty;
        ChestContainScript chestEffectController = RewardInfoWindow.transform.FindChild("DragInfo").FindChild("ChestContain").GetComponent<ChestContainScript>();
        chestEffectController.SetContains(1, 0, m_award_data);
        RewardInfoWindow.transform.FindChild("DragInfo").GetComponent<UIDraggablePanel>().ResetPosition();
    }
    /// <summary>
    /// 关闭奖励窗口
    /// </summary>
    /// <param name="sender"></param>
    void RewardWindowClose(GameObject sender)
    {
        RewardInfoWindow.SetActive(false);
    }
    /// <summary>
    /// 领取奖励的回调
    /// </summary>
    /// <param name="sender"></param>
    void GetRewardBtnOnClick(GameObject sender)
    {
        connectPanel.Connect(NetAction.GAME_MISSION_GET_REWARD, new GetNetActionData(GNID_Get_Reward), NCDCallback_Get_Reward);
    }
    /// <summary>
    /// 领取奖励的回调
    /// </summary>
    /// <param name="jsonData"></param>
    void NCDCallback_Get_Reward(JsonData jsonData)
    {
        RewardInfoWindow.SetActive(false);

        Summer_Cache.inventoryData.UpdateInventoryData(jsonData);
        string gotIds = jsonData["reward_data"].toString();
        if (gotIds.Length > 0)
        {
            string[] gotIdsArr = gotIds.Split(',');
            nowGotReward = new int[gotIdsArr.Length];

            for (int i = 0; i < gotIdsArr.Length; ++i)
            {
                nowGotReward[i] = int.Parse(gotIdsArr[i]);
            }
        }

        UIButton rewardBtn = _missionSprites[missionNum].transform.FindChild("RewardButton").GetComponent<UIButton>();
        rewardBtn.transform.FindChild("Label").GetComponent<UILabel>().text = KMulLanguage.sGetText("S_HAS_GOT");
        rewardBtn.KSetIsEnable(false);
		Summer_Cache.inventoryData.mReloadFlag	= true;

        int reward_type = jsonData["reward_type"].toInt();
        if (reward_type == 1)
        {
            int stage = jsonData["stage"].toInt();
            int m_id = jsonData["m_id"].toInt();
            string m_award_data = KGameData.sJSData_MissionData[stage]["missions"][m_id]["m_award_data"].toString();
			KAwardShowUnit.sShowAwardUnit(m_award_data);
        }
        else if (reward_type == 2)
        {
            connectPanel.mSimpleMessageDialog.SimpleShow(KMulLanguage.sGetText("S_BATTLE_PACKAGE_FULL"));
        }
    }

    /// <summary>
    /// Sends only _now_reward_id, the m_unique_id stored by RewardBtnOnClick.
    /// </summary>
    string GNID_Get_Reward()
    {
		
        JSONClass req = new JSONClass();
		req["reward_id"].AsInt	= _now_reward_id;
        return req.ToJsonString();
    }

    /// <summary>
    /// Same parsing as RewardBtnOnClick, but on the clicked cell's own name.
    /// </summary>
    void MissionFightBtnOnClick(GameObject sender)
    {
        string btnName = sender.name;
        missionNum = int.Parse(btnName.Substring("MissionSprite".Length)) - 1;   
        RobWindowInit();
    }
    /// <summary>
    /// 计算下一关是哪一关
    /// </summary>
    /// <param name="stage"></param>
    /// <param name="mission"></param>
    /// <returns></returns>
    public static int[] sNextMission(int stage, int mission)
    {
        int[] result = new int[2];
        if (mission + 1 >= KGameData.sJSData_MissionData[stage]["mission_num"].toInt())
        {
            if (stage + 1 < KGameData.sJSData_MissionData.Count)
            {
                result[0] = stage + 1;
                result[1] = 0;
                stageNum = stage + 1;
                missionNum = 0;
            }
            else
            {
                return null;
            }
        }
        else
        {
            result[0] = stage;
            result[1] = mission + 1;
            stageNum = stage;
            missionNum = mission + 1;
        }
        return result;
    }
    /// <summary>
    /// 初始化战斗背景部分
    /// </summary>
    public void RobWindowInit()
    {
        // 初始化挑战部分
        RobWindow.InitElite(stageNum, missionNum);
        robPart.SetActive(true);
        //刷新扫荡次数信息
        _robNum = 1;
        SetRobNum();

        UIEventListener.Get(robPart.transform.FindChild("MaxButton").gameObject).onClick = SetMaxRobTimes;
        UIEventListener.Get(robPart.transform.FindChild("PlusButton").gameObject).onPress = PlusOnPress;
        UIEventListener.Get(robPart.transform.FindChild("MinusButton").gameObject).onPress = MinusOnPress;

        UIEventListener.Get(robPart.transform.FindChild("MultiButton").gameObject).onClick = RobProcOnClick;

        robPart.transform.FindChild("MaxButton").FindChild("Word").GetComponent<UILabel>().text = KMulLanguage.sGetText("S_ROB_MAX");
        robPart.transform.FindChild("MultiButton").FindChild("Word").GetComponent<UILabel>().text = KMulLanguage.sGetText("S_ROB_START");
		RobWindow.transform.FindChild("FightButton").FindChild("Label").GetComponent<UILabel>().text = KMulLanguage.sGetText("S_ROB_FIGHT");
		if (stage_difficulty == Difficulty.NORMAL_STAGE)
		{
			if (stageNum == nowMyMaxStage && missionNum == nowMyMaxMission)
			{
				robPart.SetActive(false);
			}
		}
		else
		{
			if (starRewardData[stageNum].hard_mark_arr[missionNum] == false)
			{
				robPart.SetActive(false);
			}
		}
		connectPanel.mNewbieTeachManager.TryToCloseNewbieTeachWithPlusStep(KNewbieTeachManager.KNewbieTeach.New_EnterMission);
		connectPanel.mNewbieTeachManager.TryToOpenNewbieTeach(KNewbieTeachManager.KNewbieTeach.New_ClickMission, RobWindow.transform.FindChild("FightButton").gameObject);
		if (KNewbieTeachManager.sCheckForTeach(KNewbieTeachManager.KNewbieTeach.New_SkillEnterMission))
		{
			connectPanel.mNewbieTeachManager.TryToCloseNewbieTeachWithPlusStep(KNewbieTeachManager.KNewbieTeach.New_SkillEnterMission);
			connectPanel.mNewbieTeachManager.TryToOpenNewbieTeach(KNewbieTeachManager.KNewbieTeach.New_SkillClickMission, RobWindow.transform.FindChild("FightButton").gameObject);
		}
    }

    /// <summary>
    /// The cap is AP divided by the current difficulty's battle cost with integer division, so AP
    /// 47 at cost 6 gives 7. A press adds one at once and restarts the repeat timer, and release
    /// stops the repeats in RobNumSecUpdate.
    /// </summary>
    void PlusOnPress(GameObject sender, bool isPressed)
    {
        if (isPressed)
        {
			int maxRobNum	= ValvaVio_Caches.sCharData.mAP / KGameData.sJsObjData_GameStaticValues["STAGE_BATTLE_COST"].toInt();
			if (stage_difficulty == Difficulty.HARD_STAGE)
			{
				maxRobNum = ValvaVio_Caches.sCharData.mAP / KGameData.sJsObjData_GameStaticValues["STAGE_BATTLE_HARD_COST"].toInt();
			}
            _isPlusOnPress = true;
            ++_robNum;
            // When stamina covers no repeat, maxRobNum is 0 and _robNum becomes 0 here. SetRobNum then
            // raises it back to 1.
            if (_robNum >= maxRobNum)
            {
                _robNum = maxRobNum;
            }
            SetRobNum();
            _robNumSecCount = 0;
        }
        else
        {
            _isPlusOnPress = false;
        }
    }

    /// <summary>
    /// A press lowers the count by one, never below 1, and restarts the repeat timer.
    /// </summary>
    void MinusOnPress(GameObject sender, bool isPressed)
    {
        if (isPressed)
        {
            _isMinusOnPress = true;
            --_robNum;
            if (_robNum < 1)
            {
                _robNum = 1;
            }
            SetRobNum();
            _robNumSecCount = 0;
        }
        else
        {
            _isMinusOnPress = false;
        }
    }
    /// <summary>
    /// While a button is held, the count changes by one each time more than 0.1 seconds have
    /// gathered, so a hold of about 0.35 seconds adds three steps. The plus side stops at the AP
    /// cap and the minus side at 1, and the label is refreshed every frame.
    /// </summary>
    void RobNumSecUpdate()
    {
        if (_isPlusOnPress)
        {
            _robNumSecCount += Time.deltaTime;

			int maxRobNum	= ValvaVio_Caches.sCharData.mAP / KGameData.sJsObjData_GameStaticValues["STAGE_BATTLE_COST"].toInt();
			if (stage_difficulty == Difficulty.HARD_STAGE)
			{
				maxRobNum = ValvaVio_Caches.sCharData.mAP / KGameData.sJsObjData_GameStaticValues["STAGE_BATTLE_HARD_COST"].toInt();
			}
            if (_robNumSecCount > 0.1f)
            {
                if (_robNum + 1 >= maxRobNum)
                {
                    _robNum = maxRobNum;
                }
                else
                {
                    _robNum += 1;
                }
                _robNumSecCount = 0;
            }
            SetRobNum();
        }
        else if (_isMinusOnPress)
        {
            _robNumSecCount += Time.deltaTime;
            if (_robNumSecCount > 0.1f)
            {
                if (_robNum > 1)
                {
                    _robNum -= 1;
                }
                _robNumSecCount = 0;
            }
            SetRobNum();
        }
    }
    /// <summary>
    /// The one place the floor of 1 is applied after PlusOnPress, RobNumSecUpdate and
    /// SetMaxRobTimes change the count, just before it is shown.
    /// </summary>
    void SetRobNum()
    {
        if (_robNum <= 0)
        {
            _robNum = 1;
        }
        robPart.transform.FindChild("RobNum").FindChild("NumLabel").GetComponent<UILabel>().text = _robNum + "";
    }
    /// <summary>
    /// Runs the checks before a sweep. A level below 9, a full inventory, or AP below one battle's
    /// cost for the difficulty each show a message and stop. If the localized AP text comes back as
    /// "_abc_", a built-in message is shown instead.
    /// </summary>
    void RobProcOnClick(GameObject sender)
    {
        int userLevel = ValvaVio_Caches.sCharData.mLevel;
        if (userLevel < 9)
        {
            connectPanel.mSimpleMessageDialog.SimpleShow(KMulLanguage.sGetText("S_ROB_LEVEL_LIMIT"));
            return;
        }
        if (Summer_Cache.inventoryData.IsInventoryFull())
        {
            connectPanel.mSimpleMessageDialog.SimpleShow(KMulLanguage.sGetText("S_ROB_INVEN_MAX"));
            return;
        }
        int needAp = KGameData.sJsObjData_GameStaticValues["STAGE_BATTLE_COST"].toInt();
        if (stage_difficulty == Difficulty.HARD_STAGE)
        {
            needAp = KGameData.sJsObjData_GameStaticValues["STAGE_BATTLE_HARD_COST"].toInt();
        }
        if (ValvaVio_Caches.sCharData.mAP < needAp)
        {
            string AP_NOT_ENOUGH = KMulLanguage.sGetText("S_ROB_AP_LIMIT");
            if (AP_NOT_ENOUGH.CompareTo("_abc_") == 0)
            {
                AP_NOT_ENOUGH = "体力不足！\n左上角信息界面的[ffff00]加号[-]可以购买体力哦！";
            }
            connectPanel.mSimpleMessageDialog.SimpleShow(AP_NOT_ENOUGH);
            return;
        }

        InitRobProcWindow();
    }
    //=============扫荡界面部分
    void InitRobProcWindow()
    {
        _robNumSecCount = 0.0f;
        RobProcWindow.SetActive(true);

        UIEventListener.Get(RobProcWindow.transform.FindChild("RobProcPanel").FindChild("BGPanel").FindChild("MissionCloseBtn").gameObject).onClick = RobProcWindowCloseOnClick;
        GameObject stopBtn = RobProcWindow.transform.FindChild("RobProcPanel").FindChild("CtrlBoard").FindChild("StopButton").gameObject;
        stopBtn.transform.FindChild("Word").GetComponent<UILabel>().text = KMulLanguage.sGetText("S_ROB_STOP");
        UIEventListener.Get(stopBtn).onClick = RobProcStopOnClick;

        _levelupFrame = connectPanel.mLevelupFrame;
        _levelupFrame.zeroList();

        _gainExp = 0;
        _gainMoney = 0;
        _expMoneyLabel = RobProcWindow.transform.FindChild("RobProcPanel").FindChild("CtrlBoard").FindChild("RobExpMoney").FindChild("WordLabel").GetComponent<UILabel>();
        _expMoneyLabel.text = KMulLanguage.sGetText("M_ROB_RESULT", _robNum, _gainExp, _gainMoney);
        RobProcWindow.transform.FindChild("RobProcPanel").FindChild("CtrlBoard").FindChild("RobExpMoney").FindChild("TakeItemHint").GetComponent<UILabel>().text = KMulLanguage.sGetText("S_ROB_GET_ITEM");

        _nowRobNum = 0;
        RobProcWindow.transform.FindChild("RobProcPanel").FindChild("CtrlBoard").FindChild("RobItem").GetComponent<UIDraggablePanel>().ResetPosition();

        for (int i = 0; i < _got_grids.Count; ++i)
        {
            GameObject obj = _got_grids[i];
            obj.transform.parent = null;
            Destroy(obj);
        }
        _got_grids.Clear();
        UIPanel panel = RobProcWindow.transform.FindChild("RobProcPanel").FindChild("CtrlBoard").FindChild("RobItem").GetComponent<UIPanel>();
        panel.clipRange = new Vector4(0, 0, 380, 140);
        panel.transform.localPosition = Vector3.zero;
        _robProcStart = true;
        mConnectOver = true;
        _robNumSecCount = BATTLE_DELAY_TIME;
    }
	/// <summary>
	/// Shortcut that enters in normal stage mode.
	/// </summary>
	public static void EnterMission(MissionScript.Difficulty diff)
	{
		EnterMission(MissionScript.StageMode.NORMAL, diff);
	}
	/// <summary>
	/// Starts loading the stage scene, then sets the static mode and difficulty. Elite mode falls
	/// back to normal, with a message, when the level is below dungeon entry 0's level_limit.
	/// </summary>
	public static void EnterMission(MissionScript.StageMode mode, MissionScript.Difficulty diff)
	{
		SNetLoader_MainScene2Stage netloader = new SNetLoader_MainScene2Stage();
		KLoadManager.GoSceneWithLoading(XS_Scene.STAGE, null, netloader);
		StageInput.status = StageInput.StageSceneStatus.STATUS_STAGE;
		//等级限制
		int lv_limit = KGameData.sJSData_DungeonData[0]["level_limit"].toInt();
		if (mode == StageMode.ELITE && ValvaVio_Caches.sCharData.mLevel < lv_limit)
		{
			KCoreManager.inst.mConnectPanel.mSimpleMessageDialog.SimpleShow(KMulLanguage.sGetText("M_ELITE_ENTER_LEVEL", lv_limit + 1));
			mode = StageMode.NORMAL;
		}
		stage_mode = mode;
		stage_difficulty = diff;
	}
    /// <summary>
    /// Stops the run and hides both the sweep window and the mission info window.
    /// </summary>
    void RobProcWindowCloseOnClick(GameObject sender)
    {
        _robProcStart = false;
        RobProcWindow.SetActive(false);

        RobWindow.gameObject.SetActive(false);
    }
    /// <summary>
    /// Ends the run and turns the stop button into a close button by relabelling it and pointing
    /// its click at RobProcWindowCloseOnClick.
    /// </summary>
    void RobProcStopOnClick(GameObject sender)
    {
        _robProcStart = false;
        _levelupFrame.SetFrame();
        sender.transform.FindChild("Word").GetComponent<UILabel>().text = KMulLanguage.sGetText("S_ROB_CLOSE");
        UIEventListener.Get(sender).onClick = RobProcWindowCloseOnClick;
    }
	/// <summary>
	/// A failed request ends the run. mConnectOver stays false until InitRobProcWindow resets it.
	/// </summary>
	public void Rob_Failed()
	{
		_robProcStart = false;
	}
    /// <summary>
    /// Handles one sweep reply. It refreshes character data, counts the run, adds the mission's exp
    /// and money from the difficulty's table, and shows the remaining runs as _robNum - _nowRobNum,
    /// so 5 planned with 2 done shows 3. Only the first update_inven entry becomes a cell. The run
    /// stops on a full inventory or a non-empty skill_update up_data; otherwise mConnectOver is set
    /// again so Update may send the next request.
    /// </summary>
    public void NCDCallback_Rob(JsonData jsonData)
    {
        ValvaVio_Caches.sCharData.InitByJsonData(jsonData);
        _nowRobNum += 1;
        _gainExp += (stage_difficulty == Difficulty.HARD_STAGE ? KGameData.sJSData_MissionHardData : KGameData.sJSData_MissionData)[stageNum]["missions"][missionNum]["exp"].toInt();
        _gainMoney += (stage_difficulty == Difficulty.HARD_STAGE ? KGameData.sJSData_MissionHardData : KGameData.sJSData_MissionData)[stageNum]["missions"][missionNum]["money"].toInt();
        _expMoneyLabel.text = KMulLanguage.sGetText("M_ROB_RESULT", _robNum - _nowRobNum, _gainExp, _gainMoney);

        _levelupFrame.addMessageList(jsonData["skill_update"]);


        if (jsonData.Contains("update_inven"))
        {
            int slot_num = jsonData["update_inven"][0]["slot_num"].toInt();
            int num = jsonData["update_inven"][0]["num"].toInt();
            KGameDefine.InventoryType type = (KGameDefine.InventoryType)jsonData["update_inven"][0]["type"].toInt();

            UIGrid grid = RobProcWindow.transform.FindChild("RobProcPanel").FindChild("CtrlBoard").FindChild("RobItem").FindChild("Grids").GetComponent<UIGrid>();
            Summer_Cache.inventoryData.UpdateInventoryData(jsonData);
            _got_inven.SetActive(true);
            // The hidden template is active only while cloning, so the clone starts active. The
            // "Got" plus slot name lets GotInvenInfoOpen read the slot back.
            GameObject got_one = (GameObject)UnityEngine.Object.Instantiate(_got_inven);
            _got_inven.SetActive(false);
            got_one.name = "Got" + slot_num;
            got_one.transform.parent = grid.transform;
            got_one.transform.localScale = Vector3.one;
            got_one.transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);

			// mReloadFlag stays false while the cell reads its slot and is set true once the cell
			// is placed.
			Summer_Cache.inventoryData.mReloadFlag	= false;
            got_one.GetComponent<InventoryGrid>().SetInventoryData(slot_num);
            if (type == KGameDefine.InventoryType.ITEM && num > 1)
            {
                got_one.GetComponent<InventoryGrid>().SetCornerLabel(InventoryGrid.Label_Position.BOTTOM_RIGHT, num + "");
            }
            UIEventListener.Get(got_one).onClick = GotInvenInfoOpen;
            _got_grids.Add(got_one);

            UIDraggablePanel panel = grid.transform.parent.GetComponent<UIDraggablePanel>();
            // From the third item on, each new item moves the panel 100 units to the left.
            if (_got_grids.Count > 2)
            {
                panel.MoveRelative(new Vector3(-100.0f, 0, 0));
            }
            grid.Reposition();

			Summer_Cache.inventoryData.mReloadFlag	= true;
        }
        if (Summer_Cache.inventoryData.IsInventoryFull())
        {
            connectPanel.messageDialog.Show(KMulLanguage.sGetText("S_ROB_INVEN_MAX"));
            GameObject stopBtn = RobProcWindow.transform.FindChild("RobProcPanel").FindChild("CtrlBoard").FindChild("StopButton").gameObject;
            RobProcStopOnClick(stopBtn);
            return;
        }
        if (jsonData["skill_update"]["up_data"].Count > 0)
        {
            connectPanel.mSimpleMessageDialog.SimpleShow("升级啦");
            GameObject stopBtn = RobProcWindow.transform.FindChild("RobProcPanel").FindChild("CtrlBoard").FindChild("StopButton").gameObject;
            RobProcStopOnClick(stopBtn);
            return;
        }
        mConnectOver = true;
    }

    /// <summary>
    /// Reads the slot from the cell name, so "Got17" gives slot 17.
    /// </summary>
    void GotInvenInfoOpen(GameObject sender)
    {
        int id = int.Parse(sender.name.Substring("Got".Length));
        InventoryBase inventory = Summer_Cache.inventoryData.GetSlotAt(id);
		if (GotInvenInfoWindow == null)
		{
			GotInvenInfoWindow = connectPanel.mGotInvenInfo;
		}
        GotInvenInfoWindow.SetInvenInfo(inventory);
    }

    /// <summary>
    /// diff is 0 for normal and 1 for hard.
    /// </summary>
    public string GNID_Rob()
    {
        JSONClass req = new JSONClass();
		req["stage"].AsInt	= stageNum;
        req["mission"].AsInt 	= missionNum;
        req["diff"].AsInt       = 0;
		if (stage_difficulty == Difficulty.HARD_STAGE)
		{
			req["diff"].AsInt	= 1;
		}
        return req.ToJsonString();

    }

	/// <summary>
	/// Starts the battle for the current stageNum and missionNum through SKBattleDataManager, with
	/// MissionResultCallBack handling the result.
	/// </summary>
	void StartBattleAtOnce(GameObject sender)
	{	
		SKBattleDataManager.StartMissionBattle(connectPanel, stageNum, missionNum, 0, SKBattleUIMenuResult.MissionResultCallBack);
	}

	/// <summary>
	/// Sets the count to the AP cap, so AP 47 at cost 6 gives 7. A cap of 0 becomes 1.
	/// </summary>
	void SetMaxRobTimes(GameObject sender)
	{
		int maxRobNum	= ValvaVio_Caches.sCharData.mAP / KGameData.sJsObjData_GameStaticValues["STAGE_BATTLE_COST"].toInt();
		if (stage_difficulty == Difficulty.HARD_STAGE)
		{
			maxRobNum = ValvaVio_Caches.sCharData.mAP / KGameData.sJsObjData_GameStaticValues["STAGE_BATTLE_HARD_COST"].toInt();
		}
		_robNum	= maxRobNum;
		if (_robNum == 0)
		{
			_robNum	= 1;
		}
		SetRobNum();
	}

    /// <summary>
    /// Linear search of nowGotReward; a null array means nothing has been claimed.
    /// </summary>
    bool HasRewardBeenGot(int reward_id)
    {
        if (nowGotReward == null)
        {
            return false;
        }
        for (int i = 0; i < nowGotReward.Length; ++i)
        {
            if (nowGotReward[i] == reward_id)
            {
                return true;
            }
        }
		return false;
    }

	/// <summary>
	/// Difficulty within a stage. HARD_STAGE selects MissionHardData and sends diff 1.
	/// </summary>
	public enum Difficulty
	{
		NORMAL_STAGE,
		HARD_STAGE,
	}

	/// <summary>
	/// Map mode. ELITE routes stage clicks to EliteBtnOnClick and tints the map.
	/// </summary>
	public enum StageMode
	{
		NORMAL,
		ELITE,
	}
}
