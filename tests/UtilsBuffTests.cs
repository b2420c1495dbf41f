/*
 * Unit-tests SKUtils' number and string helpers and the timing, shield, burn and curse math of the
 * buff classes, without loading a scene. Only the burn test sets up a KCoreManager, because it
 * reads static game values.
 */
using System.Globalization;
using UnityEngine;

public class UtilsBuffTests
{
	[Fact]
	public void ScaleNumDropsTrailingZerosAndKeepsInnerOnes()
	{
		// The value is divided by the scale: 1250 gives 12.5, 1205 keeps the inner zero as 12.05,
		// and 1200 drops every trailing zero to give 12.
		Assert.Equal("12.5", SKUtils.ConvertScaleNum(1250, 100));
		Assert.Equal("12.05", SKUtils.ConvertScaleNum(1205, 100));
		Assert.Equal("12", SKUtils.ConvertScaleNum(1200, 100));
	}

	[Fact]
	public void ExplodeImplodeAndCombine()
	{
		// Each character of the first argument acts as a separator, so both ',' and ';' split.
		Assert.Equal(new[] { 1, 2, 3 }, SKUtils.Explode(",;", "1,2;3"));
		Assert.Equal(new[] { 1.5f, 2f }, SKUtils.ExplodeFloat(",", "1.5,2"));
		// a device whose locale writes decimals with a comma reads the same values
		CultureInfo was = CultureInfo.CurrentCulture, comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		CultureInfo.CurrentCulture = comma;
		Assert.Equal(new[] { 1.5f, 2f }, SKUtils.ExplodeFloat(";", "1.5;2"));
		CultureInfo.CurrentCulture = was;
		// ExplodeEx splits rows on the first separator and values on the second.
		int[][] rows = SKUtils.ExplodeEx(";", ",", "1,2;3");
		Assert.Equal(new[] { 1, 2 }, rows[0]);
		Assert.Equal(new[] { 3 }, rows[1]);
		Assert.Equal("1,2,3", SKUtils.Implode(",", new[] { 1, 2, 3 }));
		Assert.Equal("", SKUtils.Implode(",", new int[0]));
		// Each # in the template is replaced, in order, by the next value.
		Assert.Equal("a1b2", SKUtils.StringCombine("a#b#", new[] { 1, 2 }));
	}

	[Fact]
	public void BuffEndsWhenItsTimeIsUpUnlessEndless()
	{
		SKBuff buff = new SKBuff(1, 100);
		// The finish time is 100: after 99 frames the buff still runs, and one more frame ends it.
		buff.UpdateFrame(99);
		Assert.False(buff.IsFinish());
		buff.UpdateFrame(1);
		Assert.True(buff.IsFinish());

		SKBuff shorter = new SKBuff(1, 1000);
		// ReduceTime takes a percent off: 30 turns 1000 into 700, and 100 leaves nothing, so one
		// frame finishes it.
		shorter.ReduceTime(30);
		Assert.Equal(700, shorter.timeFinish);
		SKBuff cut = new SKBuff(1, 1000);
		cut.ReduceTime(100);
		cut.UpdateFrame(1);
		Assert.True(cut.IsFinish());

		// -1 means endless: ReduceTime leaves it at -1, and no number of frames ends it.
		SKBuff endless = new SKBuff(1, -1);
		endless.ReduceTime(30);
		endless.UpdateFrame(1000000);
		Assert.Equal(-1, endless.timeFinish);
		Assert.False(endless.IsFinish());
	}

	[Fact]
	public void EndlessBuffStaysEndlessAfterReduceTime()
	{
		// A time of 0 is endless too, even after ReduceTime.
		SKBuff endless = new SKBuff(1, 0);
		endless.ReduceTime(30);
		endless.UpdateFrame(1000000);
		Assert.False(endless.IsFinish());
	}

	[Fact]
	public void ShieldAbsorbsRefillsToItsStartAndPassesTheExcess()
	{
		// The shield starts at 100 and absorbs 30 fully. Adding 50 to the 70 left caps it at 100,
		// its start. A hit of 150 lets 50 through and ends the shield. After that, damage passes
		// in full and absorb can't bring it back.
		SKBuffGangLeiHuTi shield = new SKBuffGangLeiHuTi(6, 10, 100);
		Assert.Equal(0, shield.GetReducedDamage(30));
		shield.AddAbsorbDamage(50);
		Assert.Equal(100, shield.absorbDamage);
		shield.UpdateFrame(50);
		Assert.False(shield.IsFinish());
		Assert.Equal(50, shield.GetReducedDamage(150));
		Assert.True(shield.IsFinish());
		Assert.Equal(100, shield.GetReducedDamage(100));
		shield.AddAbsorbDamage(50);
		Assert.True(shield.IsFinish());
	}

	[Fact]
	public void BurnHurtsAPercentOfHpAtLeastOneAndCurseGrows()
	{
		Engine.Reset();
		new GameObject("Core").AddComponent<KCoreManager>();
		int perLevel = KGameData.sJsObjData_GameStaticValues["SKILL_BURN_INCRE"].toInt();
		// With level 2, damage is SKILL_BURN_DAMAGE plus 2 * SKILL_BURN_INCRE. GetDamage takes
		// that percent of hp, with 1 as the floor for hp 1.
		SKBuffDianRan burn = new SKBuffDianRan(0, 100, 2);
		Assert.Equal(KGameData.sJsObjData_GameStaticValues["SKILL_BURN_DAMAGE"].toInt() + 2 * perLevel, burn.damage);
		Assert.Equal(1000 * burn.damage / 100, burn.GetDamage(1000));
		Assert.Equal(1, burn.GetDamage(1));
		// The two-argument burn never finishes.
		SKBuffDianRan endless = new SKBuffDianRan(0, 10);
		endless.UpdateFrame(100000);
		Assert.False(endless.IsFinish());

		SKBuffZuZhouZhiShang curse = new SKBuffZuZhouZhiShang(14, 100, 5);
		// Each GetDamagePlus call adds another 5, so three calls give 5, 10 and 15.
		Assert.Equal(new[] { 5, 10, 15 }, new[] { curse.GetDamagePlus(), curse.GetDamagePlus(), curse.GetDamagePlus() });
	}
}
