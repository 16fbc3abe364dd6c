using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game through the host's command method, as a player would.</summary>
public abstract class Play
{
	protected static void Begin(int level, int selected = 0)
	{
		Runtime.Reset();
		GameManager.Instance.selected = selected;
		GameManager.Instance.isWaitCalled = false;
		GameManager.Instance.isMainMenu = false;
		GameManager.Instance.isMiniGameFinised = false;
		GSSdk.Instance.admobBanner = false;
		Host.Load(level);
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
