/*
 * Renders one entry in the activity list and reacts to clicks on it. Init stores the activity ID,
 * loads the sprite named from that ID and sets the hint badge from cached server state. A click on
 * an unselected entry clears the other selections through the main panel and marks this one
 * selected. It then sends a GET_ACTIVITY_DATA request whose body GNID_GetActivityData builds, and
 * the reply is handed back to the main panel's InitPanel.
 */
using UnityEngine;
using CYRORIA;
public class KActivity_Button_Base_Comp : MonoBehaviour 
{
	public KActivity_MainPanel mActivityMainPanel;
	public UIButton mButton_Click;
	
	/// <summary>
	/// Set only by Init; it selects the sprite, the hint rule and the request body.
	/// </summary>
	[HideInInspector]
	public int mActivityID = 0;
	[HideInInspector]
	public bool mSelected = false;

	/// <summary>
	/// Looked up on the first Init; until then SetSelect records the flag but recolours nothing.
	/// </summary>
	private UISprite mSpr;

	public KHintNumberLabel mHintNumLabel;
	
	// Use this for initialization
	public void Init(int activityID)
	{
		mActivityID = activityID;
		SetSelect(false);

		mButton_Click.SetEnableMouseHoverOrPress(false);

		if(mSpr == null)
		{
			mSpr = transform.FindChild("Button").FindChild("Background").GetComponent<UISprite>();
		}
		// Activity 3, for example, shows the sprite "act_3".
		mSpr.spriteName = "act_"+activityID;
		mSpr.MakePixelPerfect();

		UpdateHintNum();
	}
	public void UpdateHintNum()
	{
		// These four always show "!" whatever the cache holds.
		if(mActivityID == (int)KActivity_MainPanel.ActivityType.Gold_Consume ||
		   mActivityID == (int)KActivity_MainPanel.ActivityType.LaoHuJi ||
		   mActivityID == (int)KActivity_MainPanel.ActivityType.Gold_Charge ||
		   mActivityID == (int)KActivity_MainPanel.ActivityType.ChargeRank)
		{
			mHintNumLabel.SetString("!");            
		}
		else if(mActivityID == (int)KActivity_MainPanel.ActivityType.SIGNIN)
		{
			// Sign-in shows "!" when the cached hint is exactly 1 or taking is allowed; a cached 2
			// shows the number 2.
			if( MeldaniaK_Caches.sActivityHintJsonData[mActivityID].toInt() == 1 ||
			   MeldaniaK_Caches.sACT_SigninAllowTake)
			{
				mHintNumLabel.SetString("!");
			}
			else
			{
				mHintNumLabel.SetNumber(MeldaniaK_Caches.sActivityHintJsonData[mActivityID].toInt());
			}
		}
		else if(mActivityID == (int)KActivity_MainPanel.ActivityType.SLEEP_RECOVER_AP)
		{
			// The hour windows are 12–13 and 18–19 inclusive. At hour 19 the index is 1, and the
			// badge shows 0 if that slot's flag is set, else "!".
			int hour = KDateUtil.sGetNowHourByTS(MeldaniaK_Caches.sGetServerTS());
			int use1Hour = 12;
			int use2Hour = 18;
			if((hour >= use1Hour && hour <= use1Hour + 1) || 
			   (hour >= use2Hour && hour <= use2Hour + 1))
			{
				int index = 0;
				if(hour >= use2Hour && hour <= use2Hour + 1)
				{
					index = 1;
				} 

				if(KMainSceneManager.sActive_DailyRecoverFlags[index])
				{ mHintNumLabel.SetNumber(0); }
				else
				{ mHintNumLabel.SetString("!");            }
			}
			else
			{
				mHintNumLabel.SetNumber(0); 
			}
		}
		else
		{
			// The cached hint data is indexed by activity ID, so it needs an entry for every ID
			// shown.
			mHintNumLabel.SetNumber(MeldaniaK_Caches.sActivityHintJsonData[mActivityID].toInt());
		}
	}

	public void SetSelect(bool flag)
	{
		mSelected = flag;
		
		if(mSpr != null)
		{
			if(flag == false)
			{
				mSpr.color = new Color(0.65f, 0.65f, 0.65f, 1.0f);
			}
			else
			{
				mSpr.color = new Color(1f, 1f, 1f, 1.0f);
			}
		}
	}
	
	void Awake()
	{
		UIEventListener.Get(mButton_Click.gameObject).onClick = BtnCallback_Click;
	}

	void BtnCallback_Click(GameObject go)
	{
		// Clicking the entry that is already selected only logs, so no repeat request is sent.
		if(mSelected == false)
		{
			mActivityMainPanel.SetAllActivityButtonCompToUnselect();
			// Selection changes at once, before the reply arrives.
			mActivityMainPanel.mConnectPanel.Connect(NetAction.GET_ACTIVITY_DATA,GNID_GetActivityData,NCDCallback_GetActivity_Data);
			SetSelect(true);
			
			Debug.Log("Init Activity ID:" + mActivityID);
		}
		else
		{
			Debug.Log("isSelected!!! :" + mActivityID);
		}
	}



	private void NCDCallback_GetActivity_Data(JsonData jsonData)
	{
		// The sub-panel comes from the server's "default_id", not from mActivityID.
		int panel = jsonData["default_id"].toInt();
		mActivityMainPanel.InitPanel((KActivity_MainPanel.ActivityType)panel,jsonData);
	}

	private string GNID_GetActivityData()
	{
		SimpleJSON.JSONClass requestJson = new SimpleJSON.JSONClass();
		
		// Builds a body such as {"id":3}.
		requestJson["id"].AsInt = mActivityID;
		
		return requestJson.ToJsonString();
	}
}
