using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as example/ does, with its scenes, frames and commands, and reads what it prints.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Console.SetOut(output);
		// The engine's static state as a new process has it.
		AdsManager.instance = null;
		Advertisement.Initialize(null, false);
		Time.timeScale = 1;
		GameManager game = GameManager.Instance;
		game.bookcount = game.BaldiWrongQuestion = game.DetentionCounter = 0;
		game.BaldiAnswerWrong = game.GameoverCheck = false;
		Program.Start();
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	protected string[] Lines => output.ToString().TrimEnd().Split(Environment.NewLine);

	protected int Count(string line)
	{
		return Lines.Count(l => l.StartsWith(line));
	}

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands)
			Program.Command(command);
	}

	/// <summary>Loads the GamePlay scene for a book, as the reload after the book before it does.</summary>
	protected static UIScript Book(int book, bool lastAnswerWrong = false)
	{
		GameManager.Instance.bookcount = book;
		GameManager.Instance.BaldiAnswerWrong = GameManager.Instance.GameoverCheck = lastAnswerWrong;
		Application.LoadLevel("GamePlay");
		Do("wait 0.1");
		return Object.FindObjectOfType<UIScript>();
	}

	/// <summary>The answer UIScript printed for the problem it drew last.</summary>
	protected string Answer()
	{
		return Regex.Match(Lines.Last(l => l.StartsWith("Answer = ")), "-?[0-9]+").Value;
	}

	protected static float Distance(Vector3 a, Vector3 b)
	{
		Vector3 way = a - b;
		return (float)Math.Sqrt(way.x * way.x + way.y * way.y + way.z * way.z);
	}

	protected static float BaldiToPlayer(UIScript ui)
	{
		return Distance(ui.CurrentBookTask.transform.GetChild(0).position, ui.CurrentBookTask.transform.GetChild(1).position);
	}

	protected static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Distance(expected, actual) < 0.001f, "expected " + expected + ", got " + actual);
	}

	protected static int[] ActiveChildren(GameObject parent)
	{
		return Enumerable.Range(0, parent.transform.childCount).Where(i => parent.transform.GetChild(i).gameObject.activeSelf).ToArray();
	}
}
