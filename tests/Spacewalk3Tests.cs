/*
 * Spacewalk 3 tests have the player collect tools, each shown as a HUD row, and then return to the
 * airlock. There a pausing dialog asks whether to finish, and a score table is built. The main
 * test finds tools by distance and detects which one was taken because it no longer exists in the
 * scene. It then reuses the printed total to check the best score in the menu. The other tests
 * check tool placement inside the random zones, duplicate counting in the HUD, when the dialog may
 * open, and how a failed run is scored.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Spacewalk3Tests : Play
{
	[Fact]
	public void CollectToolsReturnToTheAirlockAndScoreThem()
	{
		LogIn("ann");
		Do("key 3\nkey s\nwait 18.5\nkey x");
		// Nine yellow dot labels are on screen at the start; each collected tool removes one,
		// leaving 7 after two pickups.
		Assert.Equal(9, Screen.Split('\n').Count(l => l.StartsWith("Label \".\"") && l.EndsWith("[colour 1 1 0]")));
		string[] collected = new string[2];
		for (int row = 0; row < 2; row++)
		{
			// Collected tools no longer resolve through GameObject.Find, so the null filter leaves
			// only tools still in the scene, nearest first.
			GameObject tool = Scenes.Tools.Select(GameObject.Find).Where(t => t != null)
				.OrderBy(t => Vector3.Distance(t.transform.position, Player.transform.position)).First();
			FlyTo(tool.transform.position, 3);
			Face(tool.transform.position);
			Do("key space");
			// The tool collected in the first row is excluded, so on the second pass only the
			// newly vanished tool matches Single.
			collected[row] = Scenes.Tools.Single(t => t != collected[0] && GameObject.Find(t) == null);
		}
		Do("wait 4");
		foreach (string name in collected)
			Assert.Equal(1, Times("[audio] Capcom" + (49 + System.Array.IndexOf(Scenes.Tools, name))));
		Assert.Contains("Label \"" + collected[0] + "\" (615 515 100 25)", Screen);
		// The second row sits 55 pixels below the first, at y 460 against 515.
		Assert.Contains("Label \"" + collected[1] + "\" (615 460 100 25)", Screen);
		Assert.Equal(7, Screen.Split('\n').Count(l => l.StartsWith("Label \".\"") && l.EndsWith("[colour 1 1 0]")));

		FlyTo(Vector3.zero);
		Assert.Contains("Complete the mission?", Screen);
		// The dialog freezes the game at time scale 0, and answering n restores 1.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Times("[audio] Capcom106"));
		Do("key n");
		Assert.Equal(1, Time.timeScale);
		// Flying out and back is needed to bring the dialog up again after declining it.
		Do("key z");
		FlyTo(new Vector3(0, 0, 4));
		FlyTo(Vector3.zero);
		Player.GetComponent<OxygenSupply>().o2 = 0.456f;
		Do("key c\nwait 0.1");
		Assert.Contains("MISSION SUCCESSFUL", Screen);
		Assert.Contains("| 2 | x | 100 | ---- | 200 |", Screen);
		// The total is the last " | " field of the success label, cut at the closing quote.
		string total = Screen.Split('\n').Single(l => l.StartsWith("Label \"MISSION SUCCESSFUL")).Split(" | ").Last().Split('"')[0];
		Do("key d\nwait 0.2");
		Assert.Contains("Spacewalk 3 |  Completed: Yes |  Best Score: " + total + " |", Screen);
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void EachToolStartsInsideOneOfTheZones()
	{
		Program.Start("Station_3");
		// GetComponentsInChildren includes the parent's own Transform, which Skip(1) drops so only
		// the zone children remain.
		Transform[] zones = GameObject.Find("RandomZones").transform.GetComponentsInChildren<Transform>().Skip(1).ToArray();
		foreach (string name in Scenes.Tools)
		{
			Vector3 p = GameObject.Find(name).transform.position;
			// The half extents come from lossyScale plus 0.01 slack, so a zone scaled (4, 2, 6)
			// accepts offsets up to (2.01, 1.01, 3.01).
			Assert.Contains(zones, z => Inside(p - z.position, z.lossyScale / 2 + new Vector3(0.01f, 0.01f, 0.01f)));
		}
	}
	/// <summary>
	/// Edges count as inside, since each axis uses &lt;=.
	/// </summary>
	private static bool Inside(Vector3 d, Vector3 half) =>
		System.Math.Abs(d.x) <= half.x && System.Math.Abs(d.y) <= half.y && System.Math.Abs(d.z) <= half.z;

	[Fact]
	public void AToolCollectedAgainRaisesTheCountInItsFirstRow()
	{
		Start("Station_3");
		Inventory3 inventory = Player.GetComponent<Inventory3>();
		inventory.AddToHUD("wrench", null);
		inventory.AddToHUD("hammer", null);
		// A repeated name raises its first row's counter to x2 instead of adding a third row.
		inventory.AddToHUD("wrench", null);
		Do("wait 0.1");
		Assert.Contains("Label \"x2\" (760 525 50 50) [colour 1 1 0]", Screen);
		Assert.Contains("Label \"wrench\" (615 515 100 25)", Screen);
		Assert.Contains("Label \"hammer\" (615 460 100 25)", Screen);
	}

	[Fact]
	public void TheDialogOpensOnlyAfterThePlayerLeftTheAirlock()
	{
		Start("Station_3");
		// Backing out for one second and flying straight back does not count as leaving, so the
		// dialog stays shut and time keeps running.
		Do("hold s 1\nkey z\nhold w 1\nkey z\nwait 1");
		Assert.DoesNotContain("Complete the mission?", Screen);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void AFailedMissionKeepsTheToolsBonusAndDropsTimeAndOxygen()
	{
		Start("Station_3");
		Player.GetComponent<State3>().SetNumToolsCollected(2);
		Do("key escape\nkey a\nwait 0.1");
		Assert.Contains("Label \"MISSION FAILED | 300 s | - | ", Screen);
		// Time and oxygen show Not Awarded, while 2 tools × 100 still give the 200 bonus, which is
		// the whole total.
		Assert.Contains(" s | ---- | Not Awarded | 1 | x | 100 | ---- | Not Awarded | 2 | x | 100 | ---- | 200 | Incomplete | 200\"", Screen);
	}
}
