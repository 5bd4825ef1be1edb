using System;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through the host, as a user types it, and returns what it printed.
static class Game
{
	// A first start: nothing saved yet.
	public static string Play(params string[] commands)
	{
		PlayerPrefs.DeleteAll();
		return Restart(commands);
	}

	// Starts the game again (a new run of the program), keeping what PlayerPrefs saved.
	public static string Restart(params string[] commands)
	{
		// Clears each manager's private static instance so the new run builds fresh managers
		// instead of reusing the last test's.
		foreach (var type in new[] { typeof(Tk2dGameManager), typeof(GameManager) })
			type.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		var output = new StringWriter();
		Console.SetOut(output);
		Host.Start();
		// Start's output comes first, then the output of the commands.
		return output + Run(commands);
	}

	/// <summary>
	/// Each call swaps Console's writer, so only what these commands print is returned.
	/// </summary>
	public static string Run(params string[] commands)
	{
		var output = new StringWriter();
		Console.SetOut(output);
		foreach (var command in commands) Host.Run(command);
		return output.ToString();
	}

	public static string Show(string name) => Run("show " + name);
}
