using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test launches the start's scene in this process as a fresh launch would, and plays it
/// with the start's commands; the engine's statics are one per process, so tests run one by one.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly TextWriter _console = Console.Out;
	readonly StringWriter _output = new StringWriter();
	protected readonly string prefsFile = Path.GetTempFileName();
	int _taps;

	protected GameTest()
	{
		Console.SetOut(_output);
		File.Delete(prefsFile);
		UnityPurchasing.paid.Clear();
		UnityPurchasing.owned.Clear();
		SandboxPlaySDK.SBP.SBP.Instance.authorized = false;
		SandboxLibrarySettings.IS_PRO = false;
		GameManager.IS_IN_GAME = false;
		PlayerController.maxY = 0;
		UnityEngine.Random.InitState(1);
	}

	/// <summary>
	/// Launches the game as the start does, with this test's prefs file, and returns what it printed.
	/// </summary>
	protected string Launch()
	{
		int from = _output.GetStringBuilder().Length;
		Scene.Load(prefsFile);
		Host.Run(0.5f);
		return Printed(from);
	}

	/// <summary>
	/// Runs the start's commands and returns what the game printed meanwhile.
	/// </summary>
	protected string Play(params string[] commands)
	{
		return Call(() => System.Array.ForEach(commands, Commands.Execute));
	}

	/// <summary>
	/// Runs a caller's code and returns what the game printed meanwhile.
	/// </summary>
	protected string Call(Action action)
	{
		int from = _output.GetStringBuilder().Length;
		action();
		return Printed(from);
	}

	string Printed(int from)
	{
		string printed = _output.GetStringBuilder().ToString(from, _output.GetStringBuilder().Length - from);
		Assert.DoesNotContain("Exception", printed);
		return printed;
	}

	/// <summary>
	/// Start, then the two seconds of the tutorial until the first jump.
	/// </summary>
	protected string StartRun()
	{
		return Play("click Start", "wait 2.5");
	}

	/// <summary>
	/// Taps in the lower left and lower right in turn, so the boxes climb straight.
	/// </summary>
	protected string Climb(int taps)
	{
		_taps += taps;
		return Play(Enumerable.Range(_taps - taps, taps).SelectMany(o => new[] { o % 2 == 0 ? "tap 300 300" : "tap 800 300", "wait 0.6" }).ToArray());
	}

	protected static string Screen()
	{
		return Commands.Screen();
	}

	public void Dispose()
	{
		Console.SetOut(_console);
		File.Delete(prefsFile);
	}
}
