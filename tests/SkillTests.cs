/*
 * Drives the stage scene's skill window through simulated clicks and drags, then checks widget
 * sprites and labels and the cached hero and skill data against the canned server replies. Each
 * test starts from Open, which resets the skill and hero caches, sets gold, level and VIP level,
 * loads the scene, opens the window and waits one extra frame before any widget is read. Sprite
 * and Text read one widget by its scene path, and Drag goes through UICamera and fails the test if
 * the drag is not handled. Where a test needs a different server answer, SetReply is called before
 * the click that sends that request.
 */
using System.Reflection;
using UnityEngine;

public class SkillTests
{
	const string W = "StageScene/SkillManager/SkillWindow";
	const string Bar = W + "/SkillLayout/SkillSlotBar/";
	/// <summary>
	/// Msg is the confirm dialog with OK and Cancel, and Simple is the one-line notice; tests check
	/// which one appears to tell an offered action from a refused one.
	/// </summary>
	const string Msg = "KCoreManager/ConnectPanel/MessageDialog";
	const string Simple = "KCoreManager/ConnectPanel/SimpleMessageDialog";

	// The stage scene and the skills window opened from its button; GAME_SKILL gives 2 of 7 slots, heroes 1, 2, 3.
	static void Open(int gold)
	{
		TestGame.Boot();
		// New caches keep skill and hero state left by an earlier test out of this one.
		Summer_Cache.skillCache = new SkillCache();
		Sky_Caches.heroCache = new HeroCache();
		ValvaVio_Caches.sCharData.mGold = gold;
		ValvaVio_Caches.sCharData.mLevel = 11;
		ValvaVio_Caches.sKCharInfo.mVipLevel = 0;
		TestGame.Load("STAGE");
		TestGame.Click("StageScene/MissionScript/Buttons/Skill");
		// Waits for the window to become active, then one more frame before any widget is read.
		TestGame.RunUntil(() => TestGame.Find(W).activeSelf);
		TestGame.Frames(1);
	}

	static string Sprite(string path)
	{
		return TestGame.Find(path).GetComponent<UISprite>().spriteName;
	}

	static string Text(string path)
	{
		return TestGame.Find(path).GetComponent<UILabel>().text;
	}

	// Drags an object from one screen point to another (table box k at 60+60*(k%10), 580-60*(k/10); slot n at 200+70*n, 120).
	static void Drag(string path, float x1, float y1, float x2, float y2)
	{
		// Worked example: table box 0 sits at (60, 580) and slot 2 at (200+70*2, 120) = (340,
		// 120), which is the drag in EquipSkillZeroThenCloseKeepsIt.
		Assert.True(UICamera.Drag(TestGame.Find(path), new Vector2(x1, y1), new Vector2(x2, y2), 5));
	}

	[Fact]
	public void OpenFetchesAndShowsTableSlotsAndHero()
	{
		Open(200);
		// After opening, the skill script no longer reports that it needs server data.
		Assert.False(SkillScript.IsNeedGetNetData());
		Assert.True(TestGame.Find(W + "/SkillLayout/SkillGrid/SkillBox1/Recommend").activeSelf);
		// The third argument is xUnit's decimal-places precision, so the fill is compared with 0.4
		// to three places.
		Assert.Equal(0.4f, TestGame.Find(W + "/SkillLayout/Atk/Expert_content").GetComponent<UISprite>().fillAmount, 3);
		Assert.Equal("def_3", Sprite(Bar + "SlotsData/SkillBox2"));
		// Alpha 1 means the lock over slot 3 is showing; BuySlotWithEnoughGold sees it drop to 0
		// once the slot is bought.
		Assert.Equal(1f, TestGame.Find(Bar + "Locks/Lock3").GetComponent<UISprite>().alpha);
		Assert.Equal("20", Text(W + "/FreeInfo/Word"));
		// ChangeBtn opens the hero list; picking Hero2 puts that hero's name on the button and
		// that hero's skill in SkillBox1.
		TestGame.Click(W + "/ChangeBtn");
		TestGame.Click(W + "/HeroBtns/Hero2");
		Assert.Equal("张飞", Text(W + "/ChangeBtn/Name"));
		Assert.Equal("atk_3", Sprite(Bar + "SlotsData/SkillBox1"));
	}

	[Fact]
	public void EquipSkillZeroThenCloseKeepsIt()
	{
		Open(200);
		// Table box 0 is dropped at x 340, which is slot 2, so the bar's SkillBox2 now shows it.
		Drag(W + "/SkillLayout/SkillGrid/SkillBox1", 60, 580, 340, 120);
		Assert.Equal("atk_1", Sprite(Bar + "SlotsData/SkillBox2"));
		// The hero's skill string has seven semicolon-separated pairs, one per slot in order, with
		// -1,-1 for an empty slot; the second pair now starts with skill id 0.
		Assert.Equal("5,2;0,3;-1,-1;-1,-1;-1,-1;-1,-1;-1,-1", Sky_Caches.heroCache.GetHeroData(0).skill);
		// an error answer shows that closing sent the save, and the window still closes
		TestGame.SetReply("GAME_SKILL_CHANGE_SLOT", "{\"err\":1,\"msg\":\"saved?\"}");
		TestGame.Click(W + "/BG/CloseButton");
		TestGame.RunUntil(() => !TestGame.Find(W).activeSelf);
		Assert.Equal("saved?", Text(Msg + "/Label"));
	}

	[Fact]
	public void BuySlotWithEnoughGold()
	{
		Open(200);
		// Slot 3 is the first locked slot. The confirm text carries its price of 100, and after OK
		// gold drops from 200 to 100 and slotNum becomes 3.
		TestGame.Click(Bar + "Slots/Slot3");
		Assert.Equal(KMulLanguage.sGetText("M_NOTICE_SKILL_CONFIRM", 100), Text(Msg + "/Label"));
		TestGame.Click(Msg + "/ButtonOK");
		TestGame.RunUntil(() => Summer_Cache.skillCache.slotNum == 3);
		Assert.Equal(0f, TestGame.Find(Bar + "Locks/Lock3").GetComponent<UISprite>().alpha);
		Assert.Equal(100, ValvaVio_Caches.sCharData.mGold);
	}

	[Fact]
	public void ResetGetsNewSkillsAndEmptySlots()
	{
		Open(200);
		TestGame.Click(Bar + "RefreshButton");
		// Entry 1 of skillTable turning to 2 is the sign that the refresh reply has been applied.
		// The slots are then empty, and gold falls from 200 to 180.
		TestGame.RunUntil(() => Summer_Cache.skillCache.skillTable[1] == 2);
		Assert.Equal("", Sprite(Bar + "SlotsData/SkillBox1"));
		Assert.True(TestGame.Find(W + "/SkillLayout/SkillGrid/SkillBox2/Recommend").activeSelf);
		Assert.Equal(180, ValvaVio_Caches.sCharData.mGold);
	}

	[Fact]
	public void SlotBeyondVipAllowanceNamesTheVipLevel()
	{
		Open(200);
		TestGame.Click(Bar + "Slots/Slot4");
		// Slot 4 is beyond what VIP 0 allows. The notice takes the slot number and the VIP level
		// 2, and it offers no Cancel button.
		Assert.Equal(KMulLanguage.sGetText("M_NOTICE_SKILL_VIP_LIMIT", 4, 2), Text(Msg + "/Label"));
		Assert.False(TestGame.Find(Msg + "/ButtonCancel").activeSelf);
	}

	[Fact]
	public void SlotWithoutEnoughGoldIsNotOffered()
	{
		// With 50 gold, below the price of 100, only the simple notice appears and the confirm
		// dialog stays hidden.
		Open(50);
		TestGame.Click(Bar + "Slots/Slot3");
		Assert.Equal(KMulLanguage.sGetText("M_NOTICE_SKILL_BUY_SLOT", 3, 100), Text(Simple + "/Label"));
		Assert.False(TestGame.Find(Msg).activeSelf);
	}

	[Fact]
	public void SavedSlotStringHoldsIdsAndMinusOneForNone()
	{
		Open(200);
		// Slot 1 sits at x 270 (200+70*1). Dragging it to 340 moves its pair 5,2 into the second
		// position and leaves -1,-1 in the first.
		Drag(Bar + "Slots/Slot1", 270, 120, 340, 120);
		Assert.Equal("-1,-1;5,2;-1,-1;-1,-1;-1,-1;-1,-1;-1,-1", Sky_Caches.heroCache.GetHeroData(0).skill);
		SkillScript skill = TestGame.Find("StageScene/SkillManager").GetComponent<SkillScript>();
		// GNID_Skill_ChangeSlot is a private instance method, so it is called through reflection
		// to get the request body it builds.
		string body = (string)typeof(SkillScript).GetMethod("GNID_Skill_ChangeSlot", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(skill, null);
		// In the body, each hero index carries only the first number of each pair, one per slot,
		// so hero 0 reads -1;5;... Hero 2's list is a single -1.
		Assert.Equal("{\"update_skill\":[{\"index\":0,\"skill\":\"-1;5;-1;-1;-1;-1;-1\"},{\"index\":1,\"skill\":\"2;-1;-1;-1;-1;-1;-1\"},{\"index\":2,\"skill\":\"-1\"}]}", body);
	}
}
