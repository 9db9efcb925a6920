/*
 * Tests the spacewalk scenes, reached straight or through LogIn and the menu, by sending commands
 * with Do and reading Screen, the printed lines in Heard, component fields and Time.timeScale. The
 * checks cover the ESC menu and the settings it keeps, the briefing order, oxygen use and its
 * failure, the tool keys, the sensitivity limits, a warning played once and module information
 * pages. Line picks the first screen line that starts with a text, so one test can compare where a
 * label sits before and after scrolling.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests : Play
{
	/// <summary>
	/// First throws when no screen line starts with the text, which fails the test at that point.
	/// </summary>
	private static string Line(string start) => Screen.Split('\n').First(l => l.StartsWith(start));

	[Fact]
	public void TheEscMenuPausesShowsTheStatusAndKeepsTheSettings()
	{
		LogIn("ann");
		Do("key 2\nkey s\nwait 12.5\nkey x\nkey escape");
		Assert.Equal(0, Time.timeScale);
		Assert.False(Player.GetComponent<FreeMouseLook>().enabled);
		Assert.DoesNotContain("Label \"Oxygen\"", Screen);
		Assert.Contains("Current Objective: Move to the S6 truss | Oxygen Remaining: 99 % | Time Elapsed: 0 s | Expected Time to Complete Mission: 300 s", Screen);
		Assert.Contains("MOVEMENT", Screen);
		string before = Line("Label \"MOVEMENT");
		// Two presses of J move the MOVEMENT label from y 90 to y 70, 10 for each press.
		Do("key j\nkey j");
		Assert.Contains("(415 70 ", Line("Label \"MOVEMENT"));
		Assert.Contains("(415 90 ", before);
		Do("key b");
		Assert.Contains("Label \"Prepare the S6 solar arrays", Screen);
		Do("key u");
		Assert.Contains("Label \"Developed by", Screen);
		Do("key -\nkey -\nkey o\nkey d\nkey q\nkey g");
		Assert.Contains("Toggle \" Closed Captioning [on]\"", Screen);
		Assert.Contains("Toggle \" Module Information [off]\"", Screen);
		Assert.Contains("Toggle \" Show QuickHelp at Start [off]\"", Screen);
		Assert.Equal(QualityLevel.Beautiful, QualitySettings.currentLevel);
		Do("key c");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Player.GetComponent<FreeMouseLook>().enabled);
		Assert.Contains("Label \"Oxygen\"", Screen);

		Do("key escape\nkey a\nwait 0.1\nkey d\nwait 0.2\nkey s\nwait 12.5");
		// The two minus presses in the menu took the default 10 down by 0.125 each, to 9.75, and
		// the value carries over to the newly started spacewalk.
		Assert.Equal(9.75f, Player.GetComponent<FreeMouseLook>().sensitivityX);
		User user = Player.GetComponent<User>();
		Assert.True(user.GetClosedCaptions() && !user.GetModuleInfo() && !user.GetQuickHelp() && user.GetGoodGraphics());
		Assert.DoesNotContain("Quick Help", Screen);
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void TheBriefingPlaysInOrderHoldsTheMenuAndTheOxygenAndPRepeatsIt()
	{
		LogIn("ann");
		Do("key 3\nkey s\nwait 0.5\nkey x\nhold w 1\nkey z\nkey escape\nwait 14");
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("Scrollbar \"1\"", Screen);
		Assert.Contains("Label \"+0 s\"", Screen);
		Assert.Contains("Box \" | Press the ESC key for help.\"", Screen);
		Do("wait 3\nkey escape");
		Assert.Equal(0, Time.timeScale);
		// Substring(8) drops the eight characters of "[audio] " to leave the clip name.
		Assert.Equal(new[] { "Capcom19", "Capcom1", "Capcom2", "Capcom3", "Capcom4", "Capcom8" },
			Heard.Split('\n').Where(l => l.StartsWith("[audio] Capcom")).Select(l => l.Substring(8)));
		Do("key escape\nhold w 1\nkey z");
		Assert.DoesNotContain("Scrollbar \"1\"", Screen);
		Do("key p\nkey escape");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(2, Times("[audio] Capcom19"));
	}

	[Fact]
	public void RunningOutOfOxygenBlursVisionAndFailsTheMission()
	{
		Start("Station_2");
		Do("key x\nwait 1");
		Assert.Contains("Scrollbar \"0.995\"", Screen);
		Assert.Contains("Label \"+1 s\"", Screen);
		OxygenSupply oxygen = Player.GetComponent<OxygenSupply>();
		float before = oxygen.GetRemainingOxygen();
		Do("hold w 1\nkey z");
		// Holding W for a second must use more than 0.012 of the oxygen, so thrust is charged for.
		Assert.True(before - oxygen.GetRemainingOxygen() > 0.012f);
		// o2 is set just over 0.1 so that it drops under within the 0.1 s wait, and Capcom21 must
		// play once.
		oxygen.o2 = 0.1005f;
		Do("wait 0.1");
		Assert.Equal(1, Times("[audio] Capcom21"));
		Do("wait 6.1");
		foreach (string camera in new[] { "Main Camera", "Background Camera" })
		{
			Assert.True(On<MotionBlur>(camera).enabled);
			// The third argument compares to three decimal places.
			Assert.Equal(0.6f, On<MotionBlur>(camera).blurAmount, 3);
			Assert.Equal(1f, On<NoiseEffect>(camera).grainSize, 3);
		}
		Do("wait 14");
		Assert.Equal(1, Times("[audio] Capcom20"));
		Do("wait 5");
		Assert.Contains("MISSION FAILED", Screen);
	}

	[Fact]
	public void TCyclesTheToolsHTheHeadlampAndVTheVisorGlow()
	{
		Start("Station_2");
		Do("key x\nkey t");
		Assert.Contains("Label \"Hand Power\"", Screen);
		Do("key t\nkey t\nkey h\nkey v");
		Assert.Contains("Label \"\" (16 64 100 25)", Screen);
		Assert.Equal(0.5f, Player.light.intensity);
		Assert.False(Player.GetComponent<GlowEffect>().enabled);
		Do("key h");
		Assert.Equal(0f, Player.light.intensity);
	}

	[Fact]
	public void TheSensitivityKeysNeverLeaveThreeToFifteen()
	{
		Start("Station_2");
		Do("key escape");
		FreeMouseLook look = Player.GetComponent<FreeMouseLook>();
		// From the default of 10, sixty presses at 0.125 each would reach 2.5, but the value stops
		// at 3.125; a hundred plus presses then stop at 14.875, so it stays inside 3 to 15.
		for (int i = 0; i < 60; i++) Do("key -");
		Assert.Equal(3.125f, look.sensitivityX);
		for (int i = 0; i < 100; i++) Do("key +");
		Assert.Equal(14.875f, look.sensitivityY);
	}

	[Fact]
	public void TheQuarterTankWarningPlaysOnce()
	{
		Start("Station_3");
		OxygenSupply oxygen = Player.GetComponent<OxygenSupply>();
		// o2 starts just over a quarter and falls under it during the wait; raising it back to 0.3
		// must not play Capcom47 or Capcom48 again.
		oxygen.o2 = 0.2501f;
		Do("wait 4");
		oxygen.o2 = 0.3f;
		Do("wait 12");
		Assert.Equal(1, Times("[audio] Capcom47"));
		Assert.Equal(1, Times("[audio] Capcom48"));
	}

	[Fact]
	public void ModuleInformationShowsNamesInViewAndOpensOnlyNearPages()
	{
		LogIn("ann");
		Do("key 2\nkey s\nwait 12.5\nkey x\nwait 1.1\nkey m");
		Assert.Contains("Box \"S6 Truss\"", Screen);
		Assert.DoesNotContain("The fourth starboard truss segment", Screen);
		Assert.Contains("The airlock is the primary path", Screen);
		Assert.Equal(1, Times("[browser] opens http://www.nasa.gov/mission_pages/station/structure/elements/quest.html"));
		Assert.Equal(1, Heard.Split('\n').Count(l => l.StartsWith("[browser]")));
		// A new body with a Rigidbody and a BoxCollider is moved onto s6Info, and the S6 page must
		// still stay closed.
		GameObject debris = new GameObject("Debris");
		debris.AddComponent<Rigidbody>();
		debris.AddComponent<BoxCollider>();
		debris.transform.position = GameObject.Find("s6Info").transform.position;
		Do("wait 0.1");
		Assert.DoesNotContain("The fourth starboard truss segment", Screen);
		Do("mouse 180 0");
		Player.GetComponent<ModuleInfo>().SetFar("s6Info", true);
		Do("wait 0.1");
		Assert.DoesNotContain("S6 Truss", Screen);
		// Key d turned Module Information off in the menu earlier, so after continuing, no module
		// names show.
		Do("key escape\nkey d\nkey c\nwait 1.1");
		Assert.DoesNotContain("Quest Joint Airlock", Screen);
		Assert.DoesNotContain("S6 Truss", Screen);
	}
}
