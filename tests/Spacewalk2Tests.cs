/*
 * Spacewalk 2 tests cover a full run through the debriefing score, the one-shot and visibility
 * guards on CinchState.UseObject, and the order in which Interaction2 accepts a cinch and its
 * strap. A failed run's score table is checked as well. The component-level tests start coroutines
 * directly and assert straight away. This relies on Unity running a coroutine synchronously up to
 * its first yield, so the state change must happen before that point.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class Spacewalk2Tests : Play
{
	[Fact]
	public void FreeBothRestraintsAndTheDebriefingScoresIt()
	{
		LogIn("ann");
		Do("key 2\nkey s\nwait 12.5\nkey escape\nkey o\nkey c");
		Assert.Equal("Station_2", Engine.LoadedScene);
		Do("key x\nhold w 6.5\nkey z\nkey space\nkey t");
		Assert.True(Player.GetComponent<State2>().GetObjective1Complete());
		Assert.Contains("Box \" | You're getting close. You're looking for two blue restraints.\"", Screen);
		Do("key space\nwait 1\nkey space\nhold d 3.12\nkey z\nkey space\nwait 1\nkey space");
		Assert.True(Player.GetComponent<State2>().MissionIsComplete());
		Do("wait 61");
		Assert.Contains("MISSION SUCCESSFUL", Screen);
		Do("key d\nwait 0.2");
		Assert.Equal("Station_Orbit", Engine.LoadedScene);
		Assert.Contains("Completed: Yes |  Best Score: 6", Screen);
		// Each listed capcom line must play exactly once over the whole run, so a cue that repeats
		// or never fires fails the test.
		foreach (string line in new[] { "Capcom10", "Capcom11", "Capcom23", "Capcom12", "Capcom13", "Capcom14", "Capcom18" })
			Assert.Equal(1, Times("[audio] " + line));
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void ACinchOpensOnceAndOnlyWhileVisible()
	{
		Start("Station_2");
		CinchState[] cinches = GameObject.Find("S6_model").GetComponentsInChildren<CinchState>();
		// A hidden cinch ignores UseObject and stays unused.
		cinches[0].SetVisible(false);
		cinches[0].StartCoroutine(cinches[0].UseObject());
		Assert.False(cinches[0].GetObjectHasBeenUsed());

		cinches[1].StartCoroutine(cinches[1].UseObject());
		// The second call hits an already used cinch and must not replay the unlock, which keeps
		// the animation count at 1.
		cinches[1].StartCoroutine(cinches[1].UseObject());
		Assert.True(cinches[1].GetObjectHasBeenUsed());
		Assert.Equal(1, Times("[animation] Cinch_strap plays unlock"));
	}

	[Fact]
	public void AStrapComesOffOnlyAfterItOpenedAndBeforeItsArrayUnfurled()
	{
		Start("Station_2");
		Do("key t");
		Interaction2 interaction = Player.GetComponent<Interaction2>();
		CinchState cinch = GameObject.Find("S6_model").GetComponentsInChildren<CinchState>()[0];
		GameObject strap = cinch.transform.Find("strapW2a").gameObject;
		State2 state = Player.GetComponent<State2>();

		// The cinch has not been opened yet, so touching its strap must not complete objective 2.
		interaction.StartCoroutine(interaction.HandleInteraction(strap));
		Assert.False(state.GetObjective2Complete());
		interaction.StartCoroutine(interaction.HandleInteraction(cinch.gameObject));
		interaction.StartCoroutine(interaction.HandleInteraction(strap));
		Assert.True(state.GetObjective2Complete());
		Assert.True(cinch.GetObjectHasBeenUnfurled());
		// The array is already unfurled after the strap came off, so a further touch must not
		// advance to objective 3.
		interaction.StartCoroutine(interaction.HandleInteraction(strap));
		Assert.False(state.GetObjective3Complete());
	}

	[Fact]
	public void AFailedMissionScoresOnlyItsCompletedObjectives()
	{
		Start("Station_2");
		Do("hold w 6.5\nkey z\nkey escape\nkey a\nwait 0.1");
		// Time and medal fields come first; the exact seconds after the dash are left unchecked.
		Assert.Contains("Label \"MISSION FAILED | 300 s | - | ", Screen);
		Assert.Contains(" | Not Awarded | ", Screen);
		// Only the first objective, reached by flying forward and stopping, scores 100. The others
		// show Incomplete, and the total equals that single 100.
		Assert.Contains("| 100 | Incomplete | Incomplete | ---- | 100 | 100\"", Screen);
	}
}
