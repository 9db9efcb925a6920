/*
 * Spacewalk 1 is driven through newline-separated key, hold and wait commands passed to Do, and
 * progress is read back from the State1 component on the Player. The full-run test then checks the
 * Screen text and how often an animation was logged. The second test calls
 * Interaction.HandleInteraction on a bolt directly, before any measurement and again after only
 * one, and expects it to refuse both times.
 */
using UnityEngine;
using Xunit;

public class Spacewalk1Tests : Play
{
	[Fact]
	public void MoveToS5MeasureAndBoltTheTruss()
	{
		LogIn("ann");
		Do("key 1\nkey s\nwait 6.5\nkey x\nkey t\nhold w 6.5\nkey z");
		State1 state = Player.GetComponent<State1>();
		Assert.True(state.GetObjective1Complete());
		Do("key space\nhold d 3.12\nkey z\nkey space");
		Assert.True(state.GetObjective2Complete());
		Do("key t\nhold q 3.12\nkey z\nkey space\nhold a 3.12\nkey z\nkey space\nhold e 4.42\nkey z\nkey space\nhold d 3.12\nkey z\nkey space");
		// Each of the four hold-then-space segments on the previous line inserts one bolt, so the
		// count is exactly 4.
		Assert.Equal(4, state.GetNumBoltsInserted());
		Do("wait 11");
		Assert.Contains("MISSION SUCCESSFUL", Screen);
		Do("key d\nwait 0.2");
		Assert.Contains("Spacewalk 1 |  Completed: Yes", Screen);
		// One insert animation per bolt; a repeated or skipped insert would break the match with
		// the count above.
		Assert.Equal(4, Times("[animation] Bolt plays insert"));
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void NoBoltGoesInBeforeBothMeasurementsAreTaken()
	{
		Start("Station_1");
		Do("key t\nkey t\nhold w 6.5\nkey z");
		Interaction interaction = Player.GetComponent<Interaction>();
		GameObject bolt = GameObject.Find("s5").GetComponentsInChildren<BoltState>()[0].gameObject;
		interaction.StartCoroutine(interaction.HandleInteraction(bolt));
		Do("key t\nkey t\nkey space\nkey t");
		interaction.StartCoroutine(interaction.HandleInteraction(bolt));
		// Only one measurement exists when the second call runs, so both attempts must leave the
		// bolt count at zero.
		Assert.Equal(1, Player.GetComponent<State1>().GetNumMeasurementsTaken());
		Assert.Equal(0, Player.GetComponent<State1>().GetNumBoltsInserted());
	}
}
