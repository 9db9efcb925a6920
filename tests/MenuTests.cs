/*
 * Tests the Station_Orbit login menu and the User component. Scripted keys create a user, log it
 * in and out and start a spacewalk, while direct calls check the defaults, refused names, how
 * UpdateStats keeps the best scores and whether a login lasts to the next start. Each Play
 * instance points PlayerPrefs at its own file, so a user made earlier in a test is still known
 * when that same test starts the scene again.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void LogInShowCareerLogOutAndPickASpacewalk()
	{
		Start("Station_Orbit");
		Do("key space\nkey return");
		Assert.Contains("Button \"Enter\" (210 240 100 25) [colour 0.6 0.6 0.6]", Screen);
		// A name with a dot is refused, and the Enter Username prompt stays up.
		Do("type a.b\nkey return");
		Assert.Contains("Enter Username", Screen);
		// Three backspaces clear the three characters of a.b before a valid name is typed.
		Do("key backspace\nkey backspace\nkey backspace\ntype ann\nkey return");
		Assert.Contains("Button \"Create User\"", Screen);
		Do("key c");
		Assert.Contains("Career Statistics", Screen);
		Do("key l");
		Assert.Contains("TextField \"\"", Screen);
		Do("type ann\nkey return");
		Assert.Contains("Welcome Back!", Screen);
		Do("key b");
		Assert.Contains("Enter Username", Screen);

		// Started again: the user is still known, and logs in with L.
		Start("Station_Orbit");
		Do("key space\ntype ann\nkey return");
		Assert.Contains("Welcome Back!", Screen);
		Do("key l\nkey 3");
		Assert.Contains("Toggle \" [on]\" (420 308 300 96)", Screen);
		Do("key s\nwait 0.2");
		Assert.Equal("Station_3", Engine.LoadedScene);
		Assert.True(Player.GetComponent<User>().LoggedIn());
		Assert.Equal(0, Engine.Errors);
	}

	private static User NewUser(string name)
	{
		Start("Station_Orbit");
		User user = Player.GetComponent<User>();
		user.Authenticate(name);
		return user;
	}

	[Fact]
	public void NewUserGetsTheDefaultsAndNamesWithADotAreRefused()
	{
		User user = NewUser("ann");
		Assert.True(user.LoggedIn());
		Assert.Equal(10f, user.GetMouseSensitivity());
		Assert.False(user.GetClosedCaptions());
		Assert.True(user.GetModuleInfo());
		Assert.True(user.GetQuickHelp());
		Assert.False(user.GetGoodGraphics());
		Assert.Contains("Total Score: 0", user.PrintStats());

		user.Authenticate("a.b");
		Assert.False(user.LoggedIn());
		Assert.False(user.UsernameExists("a.b"));
	}

	[Fact]
	public void UpdateStatsKeepsTheBestScoreOfEachSpacewalkAndTheirTotal()
	{
		User user = NewUser("ann");
		user.UpdateStats(100, 2, 300f, true);
		user.UpdateStats(50, 2, 200f, false);
		user.UpdateStats(10, 1, 100, false);
		// Only the best score of each spacewalk counts: 300 for spacewalk 2 plus 100 for spacewalk
		// 1 gives 400, while all three calls count as attempts.
		string stats = user.PrintStats();
		Assert.Contains("Total Score: 400", stats);
		Assert.Contains("Spacewalks Attempted: 3", stats);
		Assert.Contains("Spacewalk 2\n\n\tCompleted: Yes\n\tBest Score: 300", stats);
		Assert.Contains("Spacewalk 1\n\n\tCompleted: No\n\tBest Score: 100", stats);

		// A score of zero or less adds only its time.
		user.UpdateStats(5240, 3, 0, true);
		// The first arguments add up as time: 100 + 50 + 10 + 5240 = 5400 s, which prints as 1.5
		// hrs.
		stats = user.PrintStats();
		Assert.Contains("Time Spent in Space: 1.5 hrs", stats);
		Assert.Contains("Spacewalks Attempted: 3", stats);
		Assert.Contains("Spacewalk 3\n\n\tCompleted: No", stats);
	}

	[Fact]
	public void AUserWhoDidNotStayLoggedInIsLoggedOutAtTheNextStart()
	{
		// The first start only authenticates ann, so the next start finds nobody logged in; after
		// StayLoggedIn the login lasts and opens on the career page.
		NewUser("ann");
		Start("Station_Orbit");
		Assert.False(Player.GetComponent<User>().LoggedIn());

		Player.GetComponent<User>().Authenticate("ann");
		Player.GetComponent<User>().StayLoggedIn();
		Start("Station_Orbit");
		Assert.True(Player.GetComponent<User>().LoggedIn());
		Assert.Contains("Career Statistics", Screen);
	}
}
