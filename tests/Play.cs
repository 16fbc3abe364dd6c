using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game through the host's command method, as a player would.</summary>
public abstract class Play
{
	/// <summary>Every test begins at launch: level 0 sets the locks and starts the store.</summary>
	protected static void Begin(int level, int selected = 0)
	{
		Runtime.Reset();
		GameManager.Instance.selected = selected;
		GameManager.Instance.isWaitCalled = false;
		GameManager.Instance.isMainMenu = false;
		GameManager.Instance.isMiniGameFinished = false;
		GSSdk.Instance.admobBanner = false;
		Host.Load(0);
		if (level == 0)
			return;
		Runtime.Frame();
		Host.Load(level);
	}

	/// <summary>Buys in the store with the market paying, which only a test's own call may set.</summary>
	protected static void Buy(string button, int thenLevel)
	{
		Runtime.MarketPays = true;
		Host.Load(7);
		Run("tap " + button);
		Runtime.MarketPays = false;
		Host.Load(thenLevel);
	}

	/// <summary>Buys the girl, chooses her, and goes to the level.</summary>
	protected static void Girl(int level)
	{
		Begin(2, selected: -1);
		Buy("girl Buy_Boy_Character", 2);
		Run("wait 0.1", "tap girl GirlLogoPressed");
		Host.Load(level);
	}

	/// <summary>Pours each bottle into the container in the mini-game.</summary>
	protected static void Pour(params int[] bottles)
	{
		Run("wait 0.1", "place containerCollider 0 -2");
		foreach (int n in bottles)
			Run("drag bottle" + n + " 0 -2", "place bottle" + n + "Collider 0 -2", "release", "wait 3.2");
	}

	protected static void Run(params string[] commands)
	{
		foreach (var command in commands)
			Host.Command(command);
	}

	protected static bool Logged(string text)
	{
		return Runtime.Log.Any(line => line.Contains(text));
	}

	protected static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	protected static bool Shown(string name)
	{
		return Find(name).renderer.enabled;
	}

	protected static bool Enabled(string name)
	{
		return Find(name).GetComponent<tk2dButton>().enabled;
	}

	protected static Vector3 At(string name)
	{
		return Find(name).transform.position;
	}
}
