/*
 * Spacewalk 4 tests have the player ride the arm and then fit two cuffs and pull two lines on the
 * torn array. The full run checks objectives, audio cues and animations. The other tests call
 * ArrayState step by step to pin the repair order, and check that entering the danger zone drains
 * oxygen and raises warnings only while no audio is playing. The last test checks that
 * AudioPlayer4 holds back a line requested while another plays and shows its caption for a limited
 * time.
 */
using UnityEngine;
using Xunit;

public class Spacewalk4Tests : Play
{
	[Fact]
	public void RideTheArmThenCuffAndSewTheTornArray()
	{
		LogIn("ann");
		Do("key 4\nkey s\nwait 18.5\nkey x\nhold w 5\nkey z\nwait 20");
		State4 state = Player.GetComponent<State4>();
		Assert.True(state.GetObjective1Complete());
		// Completing the ride leaves the DangerZone object active and switches the player to
		// InertialMovementWO2.
		Assert.True(GameObject.Find("DangerZone").active);
		Assert.True(Player.GetComponent<InertialMovementWO2>().enabled);
		Do("hold w 3.84\nkey z");
		Assert.Equal(1, Times("[audio] Capcom66"));
		// Five hold-then-space segments perform the four repair steps plus one extra press;
		// objective 2 is checked only after a short wait.
		Do("hold d 2.18\nkey z\nkey space\nhold a 2.18\nkey z\nkey space\nhold d 2.18\nkey z\nkey space\nhold d 2.18\nkey z\nkey space\nhold d 2.18\nkey z\nkey space");
		Do("wait 0.6");
		Assert.True(state.GetObjective2Complete());
		Do("wait 10");
		Assert.Contains("MISSION SUCCESSFUL", Screen);
		foreach (string line in new[] { "Capcom75", "Capcom76", "Capcom62", "Capcom63", "Capcom64", "Capcom65", "Capcom77", "Capcom78", "Capcom72", "Capcom67" })
			Assert.Equal(1, Times("[audio] " + line));
		Assert.Equal(1, Times("[animation] Arm_ride plays arm_ride"));
		Assert.Equal(1, Times("[animation] Cut_solar_5b plays R_move"));
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void TheRepairStepsGoOnlyInTheirOrder()
	{
		Start("Station_4");
		ArrayState array = On<ArrayState>("Cut_solar_5b");
		// Each step returns whether it was accepted. The order is left cuff, right cuff, left
		// line, right line, and each step is accepted only once.
		Assert.False(array.PullLeftLine());
		Assert.False(array.PlaceRightCuff());
		Assert.True(array.PlaceLeftCuff());
		Assert.False(array.PlaceLeftCuff());
		Assert.False(array.PullRightLine());
		Assert.True(array.PlaceRightCuff());
		Assert.True(array.PullLeftLine());
		Assert.True(array.PullRightLine());
		Assert.False(array.PullRightLine());
	}

	[Fact]
	public void TouchingTheArrayWarnsAgainOnlyWhileTheAudioIsIdleAndDrainsOxygen()
	{
		Start("Station_4");
		On<ArmDebark>("ArmDebark").dangerzone.active = true;
		GameObject debris = new GameObject("Debris");
		debris.AddComponent<Rigidbody>();
		debris.AddComponent<BoxCollider>();
		debris.transform.position = new Vector3(1.5f, 0, 38);
		OxygenSupply oxygen = Player.GetComponent<OxygenSupply>();
		float outside = oxygen.GetRemainingOxygen();
		Do("wait 1");
		// Outside the zone oxygen falls by less than 0.01 per second.
		Assert.True(outside - oxygen.GetRemainingOxygen() < 0.01f);
		Assert.Equal(0, Times("[audio] Capcom73"));
		// The player starts just short of the zone, and the short forward hold carries them
		// inside.
		Player.transform.position = new Vector3(1.5f, 0, 36.95f);
		Do("hold w 0.5\nkey z");
		float inside = oxygen.GetRemainingOxygen();
		Do("wait 1");
		// Inside the zone the drain exceeds 0.1 in one second.
		Assert.True(inside - oxygen.GetRemainingOxygen() > 0.1f);
		// The first entry played Capcom73; re-entering while that line still plays triggers no
		// second warning.
		Do("hold s 0.5\nkey z\nhold w 0.5\nkey z");
		Assert.Equal(1, Times("[audio] Capcom73"));
		Assert.Equal(0, Times("[audio] Capcom74"));
		// After two idle seconds the next entry triggers the follow-up warning Capcom74.
		Do("hold s 0.5\nkey z\nwait 2\nhold w 0.5\nkey z");
		Assert.Equal(1, Times("[audio] Capcom74"));
	}

	[Fact]
	public void ALineAskedForWhileAnotherPlaysWaitsAndItsCaptionShowsForItsLength()
	{
		Start("Station_4");
		AudioPlayer4 audio = Player.GetComponent<AudioPlayer4>();
		audio.SetShowCaptions(true);
		audio.Play("Capcom66");
		// Capcom67 is asked for while Capcom66 plays, so it waits in line rather than cutting in.
		audio.Play("Capcom67");
		Do("wait 1");
		Assert.Contains("It looks like you found the rip.", Screen);
		Assert.Equal(0, Times("[audio] Capcom67"));
		// By 3.6 seconds Capcom66 has finished and the queued line has started.
		Do("wait 2.6");
		Assert.Equal(1, Times("[audio] Capcom67"));
		Assert.Contains("Now attach the second cufflink.", Screen);
		// After another 3.1 seconds the queued line's caption has been taken down.
		Do("wait 3.1");
		Assert.DoesNotContain("cufflink", Screen);
	}
}
