using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset stand-in with the example's scenes and its own preferences file.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly string m_prefsPath = Path.Combine (Path.GetTempPath (), "prefs-" + Guid.NewGuid () + ".json");

	protected GameTest ()
	{
		Environment.SetEnvironmentVariable ("PLAYERPREFS_PATH", m_prefsPath);
		Host.Reset ();
		Host.Language = SystemLanguage.English;
		Scenes.Register ();
	}

	public void Dispose ()
	{
		File.Delete (m_prefsPath);
	}

	protected static void Load (string scene)
	{
		Host.LoadScene (scene);
		Host.Frame ();
	}

	/// <summary>
	/// Loads a stage and runs its countdown, so play has started.
	/// </summary>
	protected static void StartStage (string stageId = "1")
	{
		Load ("Stage" + stageId);
		Host.Run (4.1f);
	}

	/// <summary>
	/// Runs the example's commands, one a line.
	/// </summary>
	protected static void Do (params string[] commands)
	{
		foreach (string command in commands) {
			Program.Run (command);
		}
	}

	protected static GameObject Find (string name, int n = 1)
	{
		return Program.Find (name, n);
	}

	protected static bool Active (string name)
	{
		return Host.Objects ().Any (go => go.name == name);
	}

	protected static T Get<T> (string name)
	{
		return Find (name).GetComponent<T> ();
	}

	protected static bool Printed (string text)
	{
		return Host.Lines.Any (line => line.Contains (text));
	}

	protected static Vector3 PlayerPosition {
		get { return Find ("Player").transform.position; }
	}

	protected static void HoldUntil (KeyCode key, Func<bool> done)
	{
		Host.HeldKeys.Add (key);
		for (int i = 0; i < 2000 && !done (); i++) {
			Host.Frame ();
		}
		Host.HeldKeys.Remove (key);
	}
}
