/*
 * Tests the Station_5 antenna task through the Play helpers: command lines of keys and waits drive
 * the scene, and the asserts read the drawn screen text, the printed audio lines and the State5
 * and Switches components. AddingUp finds a solution by trying each of the 31 non-empty sets of
 * the box's five switches, asking Solved and flipping the set back, so the box is left as it was
 * found. The full mission, the check that every target can be reached and the meter colours all
 * lean on it.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AntennaTests : Play
{
	[Fact]
	public void FindTheAntennaAndSetTheSwitchBoxToItsTarget()
	{
		Start("Station_5");
		Assert.DoesNotContain("(26 155 50 20)", Screen);
		Player.GetComponent<AudioPlayer5>().Play("Capcom58");
		Assert.Equal(1, Times("[audio] Capcom58"));
		Do("hold w 5\nkey z\nkey t\nwait 1.1");
		State5 state = Player.GetComponent<State5>();
		Assert.True(state.GetObjective1Complete());
		Assert.Contains("Label \"0\" (26 155 50 20) [colour 1 1 0]", Screen);
		Assert.Contains("Label \"120\" (26 175 50 20)", Screen);
		// Presses the number key of each switch in the set that adds up, after which space
		// confirms it.
		foreach (int n in AddingUp(GameObject.Find("switch_box1_w_ant1b").GetComponent<Switches>()))
			Do("key " + n);
		Do("key space\nwait 1.1");
		Assert.True(state.GetObjective2Complete());
		Assert.Contains("Puzzle solved!", Heard);
		Assert.Contains("Label \"120\" (26 155 50 20) [colour 0 1 0]", Screen);
		Player.GetComponent<AudioPlayer5>().Play("Capcom8");
		Do("wait 0.1");
		Assert.Contains("Box \" | Press the ESC key for help.\"", Screen);
		Assert.Equal(2, Times("[audio] Capcom8"));
		Do("key 1\nkey 1\nkey escape\nkey a\nwait 0.1");
		Assert.Contains("MISSION SUCCESSFUL", Screen);
		Assert.Equal(0, Engine.Errors);
	}

	// The switches (1 to 5) whose values add up to the target, found by flipping them.
	private static List<int> AddingUp(Switches box)
	{
		// Bit i of mask stands for switch i + 1, so mask 5 (binary 101) tries switches 1 and 3,
		// and mask 31 tries all five.
		for (int mask = 1; mask < 32; mask++)
		{
			var on = new List<int>();
			for (int i = 0; i < 5; i++)
				if ((mask & 1 << i) != 0) { box.ToggleSwitch(i + 1); on.Add(i + 1); }
			bool solved = box.Solved();
			foreach (int n in on) box.ToggleSwitch(n);
			if (solved) return on;
		}
		// Null means that no set of switches solves the box.
		return null;
	}

	[Theory]
	[InlineData(120)]
	[InlineData(123)]
	[InlineData(7)]
	public void TheSwitchValuesAlwaysHoldASetThatAddsUpToTheTarget(int target)
	{
		// Each of twenty runs starts from a reset engine and sets the target before the first
		// frame, so the box's voltage is checked fresh each time: a multiple of 5 from 25 to
		// target + 25, and reachable.
		for (int run = 0; run < 20; run++)
		{
			Engine.Reset();
			Scenes.Register();
			Engine.LoadScene("Station_5");
			Switches box = GameObject.Find("switch_box1_w_ant1b").GetComponent<Switches>();
			box.target = target;
			Engine.Frame();
			Assert.Equal(0, box.GetTargetVoltage() % 5);
			Assert.True(box.GetTargetVoltage() >= 25 && box.GetTargetVoltage() <= target + 25);
			Assert.NotNull(AddingUp(box));
		}
	}

	[Fact]
	public void TheMeterShowsUnderYellowOverRedAtTargetGreenAndNothingInReach()
	{
		Start("Station_5");
		Do("key t\nwait 1.1");
		// The appended newline makes the match need the label to end the line, so a colour suffix
		// would fail it.
		Assert.Contains("Label \"--\" (26 155 50 20)\n", Screen + "\n");
		Do("hold w 5\nkey z");
		Switches box = GameObject.Find("switch_box1_w_ant1b").GetComponent<Switches>();
		List<int> on = AddingUp(box);
		foreach (int n in on) box.ToggleSwitch(n);
		Do("wait 1.1");
		Assert.Contains("Label \"120\" (26 155 50 20) [colour 0 1 0]", Screen);
		// Turning off one needed switch leaves the total under the target (yellow); once it is
		// back on, adding every unused switch takes the total over the target (red).
		box.ToggleSwitch(on[0]);
		Do("wait 1.1");
		Assert.Contains("(26 155 50 20) [colour 1 1 0]", Screen);
		box.ToggleSwitch(on[0]);
		for (int n = 1; n <= 5; n++) if (!on.Contains(n)) box.ToggleSwitch(n);
		Do("wait 1.1");
		Assert.Contains("(26 155 50 20) [colour 1 0 0]", Screen);
		Do("key 6\nwait 1.1");
		Assert.Contains("Label \"0\" (26 155 50 20) [colour 1 1 0]", Screen);
	}
}
