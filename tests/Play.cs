using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example program as a user does: a scene by name, then its commands one a line.
public abstract class Play : IDisposable
{
	private readonly StringWriter output = new StringWriter();
	private readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

	protected Play()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		Engine.Output = output;
		UnityEngine.Random.seed = 7;
	}

	public void Dispose()
	{
		Engine.Output = Console.Out;
		File.Delete(prefs);
	}

	// Starts a scene and, in a mission, lets its briefing play out.
	protected static void Start(string scene)
	{
		Program.Start(scene);
		LevelInfo info = Player.GetComponent<LevelInfo>();
		while (info != null && ((dynamic)info.GetStateObject()).IsBriefingActive()) Engine.Frame();
	}
	protected static void Do(string commands)
	{
		foreach (string line in commands.Split('\n')) Program.Run(line);
	}
	protected static string Screen => Engine.ScreenText();
	// What was heard (audio lines), printed and opened since the start.
	protected string Heard => output.ToString();
	protected int Times(string line) => Heard.Split('\n').Count(l => l.Trim() == line);

	protected static GameObject Player => GameObject.Find("Main Camera");
	protected static T On<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

	protected static void LogIn(string name)
	{
		Start("Station_Orbit");
		Do("key space\ntype " + name + "\nkey return\nkey c");
	}

	// Turns the view with the mouse to face a point.
	protected static void Face(Vector3 target)
	{
		Transform t = Player.transform;
		Vector3 d = target - t.position, f = t.TransformDirection(Vector3.forward);
		double yaw = Angle(Math.Atan2(d.x, d.z) - Math.Atan2(f.x, f.z));
		double pitch = Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) - Math.Asin(f.y);
		Do(FormattableString.Invariant($"mouse {yaw * 180 / Math.PI:0.###} {pitch * 180 / Math.PI:0.###}"));
	}
	private static double Angle(double a) => Math.Atan2(Math.Sin(a), Math.Cos(a));

	// Faces a point, thrusts toward it for about the distance less stopAt, and stops.
	protected static void FlyTo(Vector3 target, float stopAt = 0)
	{
		Face(target);
		double d = Vector3.Distance(Player.transform.position, target) - stopAt;
		if (d <= 0.05) return;
		// n thrust steps cover 0.00016 (n (n + 1) / 2 + n) m before the stop.
		int n = (int)Math.Round((-3 + Math.Sqrt(9 + 8 * d / 0.00016)) / 2);
		Do(FormattableString.Invariant($"hold w {(n - 1) * 0.02:0.00}\nkey z"));
	}
}
