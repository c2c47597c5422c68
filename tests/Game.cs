using System;
using System.IO;
using Xunit;

// Engine state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the player's own start and commands, with its own PlayerPrefs file.</summary>
public abstract class Game : IDisposable
{
	readonly StringWriter output = new StringWriter();
	protected readonly string prefs = Path.GetTempFileName();

	protected Game()
	{
		Console.SetOut(output);
		UnityEngine.Random.seed = 7;
	}

	/// <summary>Starts the player at the splash, with these saved PlayerPrefs lines (null: as the last run left them).</summary>
	protected void Start(string saved = "", bool android = false)
	{
		if (saved != null) File.WriteAllText(prefs, saved.Replace(' ', '\n'));
		AdManager.Esc = false;
		Program.Boot(android, prefs);
	}

	/// <summary>Starts the player and goes from the menu to the farm; the tutorial is done unless saved says otherwise.</summary>
	protected string Farm(string saved = "FinishedTutorial=1", bool android = false)
	{
		Start(saved, android);
		return Run("wait 13", "click continueButton");
	}

	/// <summary>Types the commands; returns what the player printed.</summary>
	protected string Run(params string[] commands)
	{
		int from = output.GetStringBuilder().Length;
		foreach (var c in commands) Program.Command(c);
		return output.ToString().Substring(from);
	}

	/// <summary>Waits a second at a time until done, for at most that many seconds.</summary>
	protected void WaitFor(Func<bool> done, int seconds = 300)
	{
		while (!done() && seconds-- > 0) Run("wait 1");
		Assert.True(done());
	}

	protected static T Get<T>(string name) where T : UnityEngine.Component => (T)UnityEngine.GameObject.Find(name).GetComponent(typeof(T));
	protected static bool Shows(string name) => UnityEngine.GameObject.Find(name) != null;
	protected static int Coins => UnityEngine.PlayerPrefs.GetInt("MyCoins", -1);

	public void Dispose() => File.Delete(prefs);
}
