/*
 * Shows the activity window: a scrollable list of activity buttons and one open sub-panel.
 * OpenPanel picks the starting sub-panel (the caller's, the highest priority when negative, or
 * sign-in during the tutorial), stores it in mSubPanel and requests activity data. The reply
 * callback opens that sub-panel through InitPanel; on success it rebuilds the button list from
 * "open_module_id". Buttons are cloned from a template and named by priority so the grid sorts
 * them. Buttons later call InitPanel and SetAllActivityButtonCompToUnselect directly. Closing runs
 * the stored callback, hides the window and advances tutorial steps.
 */
using UnityEngine;
using System.Collections.Generic;
using CYRORIA;

public class KActivity_MainPanel : MonoBehaviour,KSubPanelBase{
	public UIPanel mMainPanel;
	
	public KActivity_SubPanel_LevelUp mLevelUpPanel;
	public KActivity_SubPanel_InviteFriend mInviteFriendPanel;
	public KActivity_SubPanel_RecoverAP mRecoverAPPanel;
	public KActivity_SubPanel_Signin mSigninPanel;
	public KActivity_SubPanel_LaoHuJi mLaoHuJiPanel;
	public KActivity_SubPanel_GoldConsume mGoldConsumePanel;
	public KActivity_SubPanel_GrowPlan mGrowPlan;
	public KActivity_SubPanel_GoldCharge mGoldChargePanel;
	public KActivity_SubPanel_GoldRank mChargeRank;
	public KActivity_SubPanel_LimitBuyGift mLimitBuyGift;
	public KActivity_SubPanel_DayDayCharge mDayDayCharge;
	
	public KMainSceneManager mMainSceneManager;
	public UIButton mButton_Close;
	public KConnectPanel mConnectPanel;

	/// <summary>
	/// Cleared and refilled on each successful reply; hint updates and deselection iterate it.
	/// </summary>
	private List<KActivity_Button_Base_Comp> mActivityButtonComps = new List<KActivity_Button_Base_Comp>();
	/// <summary>
	/// Template entry, kept inactive except while clones are made, so clones start active.
	/// </summary>
	public KActivity_Button_Base_Comp mActivityTitleBase;
	public UIDraggablePanel mDragPanel;
	public UIGrid mGrid;
	
	
	/// <summary>
	/// Stored by OpenPanel and invoked only by BtnCallback_Close.
	/// </summary>
	private CommCallback mCloseCallback;
	/// <summary>
	/// Values double as indices into sActivityDefaultPriority and the cached hint data, and as the
	/// IDs sent to the server.
	/// </summary>
	public enum ActivityType
	{
		SLEEP_RECOVER_AP = 0,
		LEVEL_UP         = 1,
		INVITE_FRIEND    = 2,
		SIGNIN           = 3,
		LaoHuJi          = 4,
		Gold_Consume     = 5,
		GrowPlan         = 6,
		Gold_Charge      = 7,
		ChargeRank       = 8,
		LimitBuyGift	 = 9, 
		DayDayCharge     = 10,
	}
	/// <summary>
	/// One entry per ActivityType in enum order, read by index, so its length must match the enum's
	/// 11 values. SIGNIN (3) has the highest default, 60.
	/// </summary>
	public static int[] sActivityDefaultPriority = 
	{ 
		40,30,10,60,0,5,50,3,2,6,7
	};

	private int[] mOpenModuleID;

	
	/// <summary>
	/// Starts at sub-panel 0, SLEEP_RECOVER_AP.
	/// </summary>
	public void OpenPanel(CommCallback closeCallback)
	{
		OpenPanel(closeCallback,0);
	}

	public void OpenPanel(CommCallback closeCallback, int subPanel)
	{
		SimpleJSON.JSONClass data = new SimpleJSON.JSONClass();

		// set default opening subPanel by module priority : find max
		if(subPanel < 0)
		{
			// The strict comparison keeps the lowest index on ties. With no bonuses SIGNIN wins at
			// 60; Gold_Consume with both bonuses reaches 505 and wins instead.
			int maxPriority = -1;
			int[] priorities = GetModulePriority();
			for(int i=0; i<priorities.Length; i++)
			{
				if(priorities[i] > maxPriority)
				{
					maxPriority = priorities[i];
					subPanel = i;
				}
			}
		}

		// set default opening subPanel by NewbieTeach
		if(KNewbieTeachManager.sCheckForTeach(KNewbieTeachManager.KNewbieTeach.New2_ClickActivityForSignin))
		{
			// The tutorial overrides even an explicit caller choice.
			subPanel = (int) KActivity_MainPanel.ActivityType.SIGNIN;
		}

		// The reply callback does not carry the requested ID, so it reads it from here.
		mSubPanel = subPanel;
			
		data["id"].AsInt = subPanel;
		string json = data.ToJsonString();
		
		// The window becomes visible only in the reply callback.
		mConnectPanel.ConnectWithStr(NetAction.GET_ACTIVITY_DATA,json,NCDCallback_GetActivity_Data);
		
		mCloseCallback = closeCallback;
	}
	
	public void ClosePanel()
	{
		// Takes the same path as the close button, with no sender object.
		BtnCallback_Close(null);
	}
	
	
	void Awake()
	{
		UIEventListener.Get(mButton_Close.gameObject).onClick = BtnCallback_Close;
	}

	/// <summary>
	/// Refreshes each button's badge, then the main scene's module hint.
	/// </summary>
	public void UpdateAllActivityHintNum()
	{
		if(mActivityButtonComps != null)
		{
			for(int i = 0; i < mActivityButtonComps.Count; i++)
			{
				mActivityButtonComps[i].UpdateHintNum();
			}
		}

		mMainSceneManager.UpdateModuleNumberHint();
	}
	
	private int mSubPanel;
	private void NCDCallback_GetActivity_Data(JsonData jsonData)
	{
		// Reactivated here because a failed InitPanel or a close hides it.
		this.gameObject.SetActive(true);
		transform.FindChild("Anchor").FindChild("Main").FindChild("Title").GetComponentInChildren<UILabel>().text = KMulLanguage.sGetText("S_ACTIVITY_MAIN_TITLE");
		
		int panel = mSubPanel;				
		// On failure InitPanel has already hidden the window and shown an error; the old button
		// list stays.
		bool succ = InitPanel((ActivityType)panel,jsonData);
		if(succ == true)
		{
			mActivityButtonComps.Clear();
			
			JsonData module = jsonData["open_module_id"];
			int count = module.Count;
			mOpenModuleID = new int[count];
			for(int i = 0; i < count; ++i)
			{
				mOpenModuleID[i] = module[i].toInt();
			}

			mDragPanel.ResetPosition();
			// Destroy All Node
			KActivity_Button_Base_Comp[] allNodes = mGrid.GetComponentsInChildren<KActivity_Button_Base_Comp>();
			for(int i = 0 , max = allNodes.Length ; i < max ; ++ i)
			{
				// Destroy is deferred to the end of the frame, so detaching first keeps the old
				// buttons out of the Reposition below.
				allNodes[i].transform.parent = null;
				Destroy(allNodes[i].gameObject);
			}
			mActivityTitleBase.gameObject.SetActive(true);
			// Craete new Node
			count = mOpenModuleID.Length;
			
			// Get module Priority
			int[] modulePriority = GetModulePriority();
			// modulePriority is indexed by module ID, so server IDs outside 0–10 would throw.
			for(int i = 0; i < count; ++i)
			{
				GameObject button = Instantiate(mActivityTitleBase.gameObject) as GameObject;
				button.transform.parent = mGrid.transform;
				button.transform.localPosition = new Vector3(0,0,0);
				button.transform.localScale = new Vector3(1,1,1);
				
				KActivity_Button_Base_Comp btnComp = button.GetComponent<KActivity_Button_Base_Comp>();
				btnComp.Init(mOpenModuleID[i]);
	
				// A sorted UIGrid orders children by name compared as strings, so a lower name
				// comes first. Four digits keep priority 0 ("1000") last: 360 gives "0640", 60 "0940".
				int priorityIndex = 1000 - modulePriority[mOpenModuleID[i]];
				button.name = priorityIndex.ToString("D4");

				mActivityButtonComps.Add(btnComp);
	
				// Only the button matching the opened sub-panel starts selected.
				if(panel == mOpenModuleID[i])
				{
					btnComp.SetSelect(true);
				}
				else
				{
					btnComp.SetSelect(false);
				}
			}

			mGrid.sorted = true;
			// The template is hidden again before Reposition so it is not laid out.
			mActivityTitleBase.gameObject.SetActive(false);
			mGrid.Reposition();
		}
		
		mMainPanel.Refresh();
	}

	public int[] GetModulePriority()
	{
		// Sized by the enum count, which sActivityDefaultPriority must cover.
		int moduleCount = System.Enum.GetValues(typeof(ActivityType)).Length;
		int[] modulePriority = new int[moduleCount];
		
		for(int i = 0 ; i < moduleCount ; ++ i)
		{
			modulePriority[i] = sActivityDefaultPriority[i];
		}

		// Any module with the 300 bonus outranks every module without it, since the most it could
		// otherwise have is 60 + 200 = 260.
		int hintPriorityValue = 300;
		int eventPointPriorityValue = 200;

		// new priority
		for(int i = 0 ; i < moduleCount ; ++ i)
		{
			ActivityType activityType = (ActivityType)i;
			int tmpPriority = 0;
			
			switch(activityType)
			{
			case ActivityType.Gold_Consume:
			{
				// event point hint
				if(MeldaniaK_Caches.sActivityHintJsonData[i].toInt() != 0)
				{tmpPriority += eventPointPriorityValue;}
				
				if(MeldaniaK_Caches.sACT_GoldConsumeAllowTake)
				{tmpPriority += hintPriorityValue;}
			}
				break;
			case ActivityType.Gold_Charge:
			{
				// event point hint
				if(MeldaniaK_Caches.sActivityHintJsonData[i].toInt() != 0)
				{tmpPriority += eventPointPriorityValue;}
				
				if(MeldaniaK_Caches.sACT_GoldChargeAllowTake)
				{tmpPriority += hintPriorityValue;}
			}
				break;
			case ActivityType.ChargeRank:
			{
				// event point hint
				if(MeldaniaK_Caches.sActivityHintJsonData[i].toInt() != 0)
				{tmpPriority += eventPointPriorityValue;}
			}
				break;
			case ActivityType.LaoHuJi:
			{
				// event point hint
				if(MeldaniaK_Caches.sActivityHintJsonData[i].toInt() != 0)
				{tmpPriority += eventPointPriorityValue;}
			}
				break;
			case ActivityType.LimitBuyGift:
			{
				// event point hint
				if(MeldaniaK_Caches.sActivityHintJsonData[i].toInt() != 0)
				{tmpPriority += eventPointPriorityValue;}
			}
				break;
			case ActivityType.DayDayCharge:
			{
				// event point hint
				if(MeldaniaK_Caches.sActivityHintJsonData[i].toInt() != 0)
				{tmpPriority += eventPointPriorityValue;}
			}
				break;
			// These three use a positive hint count and earn the larger 300 bonus.
			case ActivityType.INVITE_FRIEND	:
			{
				if(MeldaniaK_Caches.sActivityHintJsonData[(int)ActivityType.INVITE_FRIEND].toInt() > 0)
				{tmpPriority += hintPriorityValue;}
			}
				break;
			case ActivityType.LEVEL_UP		:
			{
				if(MeldaniaK_Caches.sActivityHintJsonData[(int)ActivityType.LEVEL_UP].toInt() > 0)
				{tmpPriority += hintPriorityValue;}
			}
				break;
			case ActivityType.SIGNIN:
			{
				if(MeldaniaK_Caches.sACT_SigninAllowTake)
				{tmpPriority += hintPriorityValue;}
			}
				break;
			case ActivityType.SLEEP_RECOVER_AP:
			{
				// Recover-AP eligibility comes from the event cache rather than the hint data.
				if(MeldaniaK_Caches.sEventCache.CheckRecoverAPAllow())
				{tmpPriority += hintPriorityValue;}
			}
				break;
			case ActivityType.GrowPlan:
			{
				if(MeldaniaK_Caches.sActivityHintJsonData[(int)ActivityType.GrowPlan].toInt() > 0)
				{tmpPriority += hintPriorityValue;}
			}
				break;
			default:break;	
			}
				
			modulePriority[i] += tmpPriority;
		}

		return modulePriority;
	}

	public bool InitPanel(ActivityType id,JsonData jsonData)
	{
		// Every sub-panel is closed first, so at most one stays open.
		CloseOtherPanel();
		bool flag = false;

		switch(id)
		{
		case ActivityType.SLEEP_RECOVER_AP:	{ flag = mRecoverAPPanel.Open();	}		break;
		case ActivityType.LEVEL_UP:			{ flag = mLevelUpPanel.Open(jsonData);	}		break;
		case ActivityType.INVITE_FRIEND:	{ flag = mInviteFriendPanel.Open(jsonData);	}	break;
		case ActivityType.SIGNIN:			{ flag = mSigninPanel.Open(jsonData);	}		break;
		case ActivityType.LaoHuJi:			{ flag = mLaoHuJiPanel.Open(jsonData);	}		break;
		case ActivityType.LimitBuyGift:		{ flag = mLimitBuyGift.Open(jsonData);	}		break;
		case ActivityType.DayDayCharge:		{ flag = mDayDayCharge.Open(jsonData);	}		break;
		case ActivityType.Gold_Consume:     { flag = mGoldConsumePanel.Open(jsonData); }	break;
		case ActivityType.GrowPlan:			{ flag = mGrowPlan.Open(jsonData); }			break;
		case ActivityType.Gold_Charge:      { flag = mGoldChargePanel.Open(jsonData); }		break;
		case ActivityType.ChargeRank:       { flag = mChargeRank.Open(jsonData); }	break;
		}
		
		// An id with no case leaves flag false and takes the same error path.
		if(flag == false)
		{
			this.gameObject.SetActive(false);
			mConnectPanel.messageDialog.Show(KMulLanguage.sGetText("S_UNKNOW_ERROR"));
			return false;
		}

		return true;
	}
	
	public void CloseOtherPanel()
	{
		mLevelUpPanel.Close();
		mInviteFriendPanel.Close();
		mRecoverAPPanel.Close();
		mSigninPanel.Close();
		mLaoHuJiPanel.Close();
		mLimitBuyGift.Close();
		mDayDayCharge.Close();
		mGoldConsumePanel.Close();
		mGrowPlan.Close();
		mGoldChargePanel.Close();
		mChargeRank.Close();
	}
	
	
	public void SetAllActivityButtonCompToUnselect()
	{
		for(int i = 0, max = mActivityButtonComps.Count; i < max; ++ i)
		{
			mActivityButtonComps[i].SetSelect(false);
		}
	}
	
	
	void BtnCallback_Close(GameObject obj)
	{
		if(mCloseCallback != null)
		{
			mCloseCallback();
		}
		
		this.gameObject.SetActive(false);

		// for new2 
		KCoreManager.sGetConnectPanel().mNewbieTeachManager.TryToCloseNewbieTeachWithPlusStep(KNewbieTeachManager.KNewbieTeach.New2_ClickCloseActivityLevelUpPanel);
		// Both tutorial steps are attempted on every close, after hiding.
		KCoreManager.sGetConnectPanel().mNewbieTeachManager.TryToCloseNewbieTeachWithPlusStep(KNewbieTeachManager.KNewbieTeach.New2_ClickActivityCloseSigninPanel);
		mMainSceneManager.TryToOpenMainSceneTeach();
	}
}
