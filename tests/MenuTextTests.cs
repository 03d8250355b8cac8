/*
 * Checks the brace language that screens and controllers expand. It covers get and set of stored
 * values with defaults, if and ifnot, switch, pad and pick, counters with limits, the storage key
 * prefix and @ indirection. The constructor builds one screen, scoreScreen, holding one
 * controller, scoreLabel. Each test expands text on them and reads the results back through
 * GUIScreen's static get, getint and has.
 */
using UnityEngine;
using Xunit;

// The menu text language of GUIScreen, as screens and controllers expand their names.
public class MenuTextTests : Scene
{
	private GUIScreen screen;
	private GUIController control;

	public MenuTextTests()
	{
		screen = Make("scoreScreen").AddComponent<GUIScreen>();
		GameObject label = Make("scoreLabel", parent: screen.transform);
		label.AddComponent<GUIText>();
		control = label.AddComponent<GUIController>();
	}

	private string Expand(string text) { return screen.expandScreenName(text); }

	/// <summary>
	/// {lives} alone reads the stored value like {get=lives}, and {name} in an event name is the
	/// controller's object name. {pick=which} stores the text before it, empty here, and leaves
	/// only the text after it.
	/// </summary>
	[Fact]
	public void ScreensAndControllersExpandStoredValuesConditionsAndCommands()
	{
		Assert.Equal("Lives: 3", Expand("{set=lives=3}Lives: {get=lives}"));
		Assert.Equal("3 left", control.expandControlName("{if=lives>0}{lives} left{endif}"));
		Assert.Equal("go scoreLabel", control.expandEventName("go {name}"));
		Assert.Equal("lives", control.expandVariableName("{pick=which}lives"));
		Assert.Equal(string.Empty, GUIScreen.get("which"));
	}

	[Fact]
	public void GetSetPickLineAndNameCommands()
	{
		// The value is everything after the second equals sign, so x holds a=b.
		Assert.Equal("a=b", Expand("{set=x=a=b}{get=x}"));
		Assert.Equal("none", Expand("{get=missing=none}"));
		Assert.Equal("1\n2\n", Expand("1{ln}2{br}"));
		// pick stores hidden, the text before it, under picked and returns only shown.
		Assert.Equal("shown", Expand("hidden{pick=picked}shown"));
		Assert.Equal("hidden", GUIScreen.get("picked"));
		Assert.Equal("scoreScreen", Expand("{name}"));
		// A bare key with a default gives 9 while lives is unset and the stored 2 once it is set;
		// an unknown bare key expands to nothing.
		Assert.Equal("9", Expand("{lives=9}"));
		GUIScreen.set("lives", "2");
		Assert.Equal("2|", Expand("{lives=9}|{unknown}"));
	}

	/// <summary>
	/// Numeric tests use &gt;=, &lt;=, &gt;, &lt; and ==, so 10 == 10.0 holds, while a single =
	/// compares text, where 10 and 10.0 differ. ifnot drops its text when the test holds, and with
	/// no endif everything after a failing if is dropped.
	/// </summary>
	[Fact]
	public void ComparisonsOfIfAndIfnot()
	{
		GUIScreen.set("score", "10");
		GUIScreen.set("name", "ann");
		Assert.Equal("y", Expand("{if=score>=10}y{endif}"));
		Assert.Equal("y", Expand("{if=score<=10}y{endif}"));
		Assert.Equal(string.Empty, Expand("{if=score>10}y{endif}"));
		Assert.Equal("y", Expand("{if=score<11}y{endif}"));
		Assert.Equal("y", Expand("{if=score==10.0}y{endif}"));
		Assert.Equal(string.Empty, Expand("{if=score=10.0}y{endif}"));
		Assert.Equal("y", Expand("{if=name=ann}y{endif}"));
		Assert.Equal("after", Expand("{ifnot=name=ann}y{endif}after"));
		Assert.Equal("before", Expand("before{if=name=bob}y"));
	}

	/// <summary>
	/// A bare key counts as false when it is missing, empty, 0 or FALSE in capitals, while yes
	/// counts as true.
	/// </summary>
	[Fact]
	public void BareKeyConditionsAreFalseWhenMissingEmptyZeroOrFalse()
	{
		GUIScreen.set("on", "yes");
		GUIScreen.set("zero", "0");
		GUIScreen.set("empty", "");
		GUIScreen.set("off", "FALSE");
		Assert.Equal("y", Expand("{if=on}y{endif}"));
		foreach (string key in new[] { "zero", "empty", "off", "missing" })
		{
			Assert.Equal(string.Empty, Expand("{if=" + key + "}y{endif}"));
			Assert.Equal("n", Expand("{ifnot=" + key + "}n{endif}"));
		}
	}

	/// <summary>
	/// switch picks the field at the stored index, counting from zero, and gives nothing for an
	/// index past the list, a non-number or an unset key. pad repeats its text, one space by
	/// default, as many times as the stored count. [p] reads p's value, n, as the key to count
	/// from, and an unset or non-numeric count gives nothing.
	/// </summary>
	[Fact]
	public void SwitchPicksTheStoredFieldAndPadRepeats()
	{
		foreach (string selector in new[] { "0", "1", "2", "5", "x" })
		{
			GUIScreen.set("k", selector);
			Assert.Equal(selector == "0" ? "zero" : selector == "1" ? "one" : selector == "2" ? "two" : string.Empty, Expand("{switch=k=zero=one=two}"));
		}
		Assert.Equal(string.Empty, Expand("{switch=unset=zero=one}"));

		GUIScreen.set("n", "3");
		GUIScreen.set("p", "n");
		Assert.Equal("[   ]", Expand("[{pad=n}]"));
		Assert.Equal("ababab", Expand("{pad=n=ab}"));
		Assert.Equal("---", Expand("{pad=[p]=-}"));
		Assert.Equal(string.Empty, Expand("{pad=unset=-}{pad=[unset]}"));
		GUIScreen.set("n", "x");
		Assert.Equal(string.Empty, Expand("{pad=n=-}"));
	}

	/// <summary>
	/// inc from unset gives 1, then +5 gives 6; with max 10, +20 stops at 10, and with min -2, -50
	/// stops at -2. With overflow 7, crossing a limit stores 7 instead: -2 - 1 crosses min, and 7 +
	/// 4 = 11 crosses max, both giving 7. After the limits are cleared, -5 - 1 - 1 = -7, so a
	/// non-numeric step counts as 1.
	/// </summary>
	[Fact]
	public void IncAndDecSaturateAtTheLimitsOrOverflow()
	{
		Expand("{inc=c}{inc=c=5}");
		Assert.Equal(6, GUIScreen.getint("c", 0));
		Expand("{max=10}{inc=c=20}");
		Assert.Equal(10, GUIScreen.getint("c", 0));
		Expand("{min=-2}{dec=c=50}");
		Assert.Equal(-2, GUIScreen.getint("c", 0));
		Expand("{overflow=7}{dec=c}");
		Assert.Equal(7, GUIScreen.getint("c", 0));
		Expand("{inc=c=4}");
		Assert.Equal(7, GUIScreen.getint("c", 0));
		Expand("{overflow=off}{max=none}{min=none}{set=c=-5}{dec=c}{dec=c=x}");
		Assert.Equal(-7, GUIScreen.getint("c", 0));
	}

	/// <summary>
	/// min=oops sets the lower saturation to int.MinValue, so dec from unset simply stores -1.
	/// </summary>
	[Fact]
	public void UnparsableMinimumLeavesTheLowerLimitOpen()
	{
		Expand("{min=oops}{dec=d}");
		Assert.Equal(-1, GUIScreen.getint("d", 0));
		Assert.Equal(int.MinValue, GUIScreen.cmd_dec_saturation);
	}

	[Fact]
	public void StoredValuesShareThePrefixAndBadIntsGiveTheDefault()
	{
		screen.playerPrefsPrefix = "slot1";
		Frames(1);
		GUIScreen.setint("coins", 4);
		Assert.True(PlayerPrefs.HasKey("slot1_coins"));
		Assert.True(GUIScreen.has("coins"));
		Assert.Equal(4, GUIScreen.getint("coins", 0));
		GUIScreen.set("coins", "many");
		Assert.Equal(-1, GUIScreen.getint("coins", -1));
		Assert.Equal(-1, GUIScreen.getint("nothing", -1));
		GUIScreen.set("pointer", "target");
		GUIScreen.set("@pointer", "hit");
		Assert.Equal("hit", GUIScreen.get("target"));
		Assert.Equal("hit", GUIScreen.get("@pointer", null));
	}
}
