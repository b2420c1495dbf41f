/*
 * Checks text lookup and delayed callbacks on a freshly reset engine; the text test first builds a
 * core object, and the delay test only resets.
 */
using UnityEngine;

public class CoreTests
{
	static KCoreManager NewCore()
	{
		Engine.Reset();
		return new GameObject("Core").AddComponent<KCoreManager>();
	}

	[Fact]
	public void TextFillsArgumentsAndMarksMissingKey()
	{
		NewCore();
		string text = KMulLanguage.sGetText("M_ACHIEVEMENT_PROGRASS", new string[] { "7", "300" });
		// Braces are excluded, so the text must hold 7 and then 300 with no placeholder left
		// unfilled.
		Assert.Matches("^[^{}]*7[^{}]*300[^{}]*$", text);
		Assert.Equal("_abc_", KMulLanguage.sGetText("S_NO_SUCH_KEY"));
		Assert.Equal("讨伐董卓", KMulLanguage.sGetStageName(1));
	}

	[Fact]
	public void DelayedCallbackRunsOnceAfterItsDelay()
	{
		Engine.Reset();
		int calls = 0;
		KDelayEventExecutor.sDelayExecute(() => calls++, 0.1f);
		// The 0.1-second callback has not run after 4 frames, runs once by frame 7, and does not
		// repeat over 20 more.
		Engine.Frames(4);
		Assert.Equal(0, calls);
		Engine.Frames(3);
		Assert.Equal(1, calls);
		Engine.Frames(20);
		Assert.Equal(1, calls);
	}
}
