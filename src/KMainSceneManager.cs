/*
 * Registers itself with KCoreManager in Awake and binds the town buttons. Start refreshes the
 * badges from the caches that the main-scene loader filled, opens the tutorial's current step, and
 * then opens any sub panel that was requested beforehand through sSetInitSubPanel. OpenSubPanel
 * sends the black market, friend and treasure-clip requests to their own panels when those are
 * present. For any other panel it activates a child object named after the enum value. Update
 * passes each frame on to the map found under this object.
 */
using UnityEngine;

/// <summary>The main scene (town): opens its sub panels, the badges, the way to the world map.</summary>
public class KMainSceneManager : MonoBehaviour
{
	/// <summary>
	/// OpenSubPanel uses these names as child object names, so renaming a value changes which child
	/// is found.
	/// </summary>
	public enum SubPanel
	{
		INVENTORY,
		SKILL,
		PET,
		FORGE,
		BLACK_MARKET,
		FRIEND,
		ARENA,
		LOTTERY,
		MINEAREA,
		PURGATORY,
		TRAINING_ROOM,
		TRANLSATE,
		Rob_AoYi_Clip,
	}

	/// <summary>
	/// The value's name is the prefab path under Resources/Module, so Setting loads
	/// "Module/Setting".
	/// </summary>
	public enum ExtraPanelModule
	{
		Setting,
	}

	/// <summary>AP recovery of the day already used: [0] noon, [1] evening.</summary>
	public static bool[] sActive_DailyRecoverFlags = new bool[2];
	/// <summary>
	/// These two statics carry a one-time request across a scene load: set it before loading the
	/// scene, and Start uses it and clears it.
	/// </summary>
	private static bool sHasInitSubPanel;
	private static SubPanel sInitSubPanel;

	public KConnectPanel mConnectPanel;
	public KBlackMarketPanel mBlackMarketPanel;
	public KDailyPanel mDailyPanel;
	public KAchievementPanel mAchievementPanel;
	public KActivity_MainPanel mActivityMainPanel;
	public KCharBaseInfoPanel mCharBaseInfoPanel;
	public UIButton mButton_Daily;
	public UIButton mButton_Achievement;
	public UIButton mButton_Activity;
	public UIButton mButton_CharInfo;
	public UIButton mButton_BlackMarket;
	public UIButton mButton_ToBattle;
	public KFriendPanel mFriendPanel;
	public KHintNumberLabel mHint_Daily;
	public KHintNumberLabel mHint_Achievement;
	public KHintNumberLabel mHint_Activity;
	private KMainSceneMap mMap;

	public static void sSetInitSubPanel(SubPanel panel)
	{
		sInitSubPanel = panel;
		sHasInitSubPanel = true;
	}

	/// <summary>Instantiates Resources/Module/&lt;module&gt; under parent (no panel depth here).</summary>
	public static GameObject sLoadPanelModulePrefab(ExtraPanelModule module, GameObject parent, int depth)
	{
		// depth is ignored; parent must not be null, because its transform is read.
		GameObject go = (GameObject)Instantiate(Resources.Load("Module/" + module));
		go.transform.parent = parent.transform;
		return go;
	}

	void Awake()
	{
		// KCoreManager.inst must already be set, which KCoreManager's own Awake does.
		KCoreManager.inst.mMainSceneManager = this;
		UIEventListener.Get(mButton_Daily.gameObject).onClick = BtnCallback_Daily;
		UIEventListener.Get(mButton_Achievement.gameObject).onClick = BtnCallback_Achievement;
		UIEventListener.Get(mButton_Activity.gameObject).onClick = BtnCallback_Activity;
		UIEventListener.Get(mButton_CharInfo.gameObject).onClick = BtnCallback_CharInfo;
		UIEventListener.Get(mButton_BlackMarket.gameObject).onClick = BtnCallback_BlackMarket;
		UIEventListener.Get(mButton_ToBattle.gameObject).onClick = BtnCallback_ToBattle;
	}

	void Start()
	{
		// The map may be missing, so Update checks for null.
		mMap = GetComponentInChildren<KMainSceneMap>();
		UpdateModuleNumberHint();
		TryToOpenMainSceneTeach();
		if (sHasInitSubPanel)
		{
			// The flag is cleared before the panel opens, so the request is used only once.
			sHasInitSubPanel = false;
			OpenSubPanel(sInitSubPanel);
		}
	}

	void Update()
	{
		if (mMap != null)
		{
			mMap.UpdateFrame();
		}
	}

	/// <summary>Opens a panel this scene holds; any other opens as a blank placeholder object named after it.</summary>
	public void OpenSubPanel(SubPanel panel, int subIndex = 0)
	{
		// If mBlackMarketPanel is unset, BLACK_MARKET falls through to the placeholder path below.
		if (panel == SubPanel.BLACK_MARKET && mBlackMarketPanel != null)
		{
			mBlackMarketPanel.OpenPanel(null);
			return;
		}
		if (panel == SubPanel.FRIEND)
		{
			mFriendPanel.OpenPanel();
			return;
		}
		SKWindowManager windowManager = GetComponentInChildren<SKWindowManager>();
		// Without an SKWindowManager child, Rob_AoYi_Clip also falls through to the placeholder.
		if (panel == SubPanel.Rob_AoYi_Clip && windowManager != null)
		{
			windowManager.OpenWindow(SKWindowManager.TYPE.TreasureClip, null);
			return;
		}
		// FindChild matches direct children by name. PET, for example, looks for a child named
		// "PET", creates and parents it on first use, and reuses it after that.
		Transform placeholder = transform.FindChild(panel.ToString());
		if (placeholder == null)
		{
			placeholder = new GameObject(panel.ToString()).transform;
			placeholder.parent = transform;
		}
		placeholder.gameObject.SetActive(true);
	}

	public void UpdateModuleNumberHint()
	{
		// The daily badge shows "!" while its hint flag is set; otherwise SetNumber(0) hides it.
		if (ValvaVio_Caches.sDialyQuestHintFlag)
		{
			mHint_Daily.SetString("!");
		}
		else
		{
			mHint_Daily.SetNumber(0);
		}
		mHint_Achievement.SetNumber(ValvaVio_Caches.sAchievementAllowTakeNum);
		int activity = 0;
		// Adds up every activity_hint entry; for example, entries 1, 0 and 2 give 3, and a total
		// of 0 hides the badge.
		for (int i = 0; i < MeldaniaK_Caches.sActivityHintJsonData.Count; i++)
		{
			activity += MeldaniaK_Caches.sActivityHintJsonData[i].toInt();
		}
		mHint_Activity.SetNumber(activity);
	}

	/// <summary>Opens the tutorial's current step, if one is left.</summary>
	public void TryToOpenMainSceneTeach()
	{
		// sNowStep is cast without a range check. IsDefined filters out values that name no step,
		// such as the default 100, so a finished tutorial opens nothing.
		KNewbieTeachManager.KNewbieTeach step = (KNewbieTeachManager.KNewbieTeach)KNewbieTeachManager.sNowStep;
		if (System.Enum.IsDefined(typeof(KNewbieTeachManager.KNewbieTeach), step))
		{
			mConnectPanel.mNewbieTeachManager.TryToOpenNewbieTeach(step, null, null);
		}
	}

	void BtnCallback_Daily(GameObject go)
	{
		mDailyPanel.OpenPanel(null);
	}

	void BtnCallback_Achievement(GameObject go)
	{
		mAchievementPanel.OpenPanel(null);
	}

	/// <summary>Opens the events on the page of highest priority.</summary>
	void BtnCallback_Activity(GameObject go)
	{
		mActivityMainPanel.OpenPanel(null, -1);
	}

	void BtnCallback_CharInfo(GameObject go)
	{
		mCharBaseInfoPanel.OpenPanel();
	}

	void BtnCallback_BlackMarket(GameObject go)
	{
		OpenSubPanel(SubPanel.BLACK_MARKET);
	}

	public void BtnCallback_ToBattle(GameObject go)
	{
		MissionScript.EnterMission(MissionScript.Difficulty.NORMAL_STAGE);
	}
}
