// The start: plays Unity's part for the game's scripts. It holds the scene table (for each level,
// the scripts and the objects they sit on) and reads the player's input, one command a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	/// <summary>The character's product id first, ad removal's second.</summary>
	public static readonly string[] PurchaseIDs = { "unlock_baby_girl", "remove_ads" };
	/// <summary>
	/// The object the last drag grabbed. A later drag of the same object, while it is still in
	/// Runtime.Objects, moves it on without another OnMouseDown. Release clears it.
	/// </summary>
	static GameObject held;

	public static void Main()
	{
		Runtime.Output = Console.WriteLine;
		Load(0);
		string line;
		// Stops at the end of input or once Application.Quit has set Runtime.Quit.
		while (!Runtime.Quit && (line = Console.ReadLine()) != null)
			Command(line);
	}

	public static void Load(int level)
	{
		// Set before Runtime.Load because Load builds the level through it. A level that
		// Application.LoadLevel leaves pending is also built through it at the end of a frame.
		Runtime.BuildLevel = Build;
		Runtime.Load(level);
	}

	static void Build(int level)
	{
		switch (level)
		{
			case 0: Add<splashScript>(); Add<LockInApps>(); Add<SoomlaFoo>().purchaseIDs = PurchaseIDs; break;
			case 1: Add<MainMenuScript>(); Add<Rating>("RatingDialog"); break;
			case 2: Add<SelectionScript>(); break;
			case 3: Add<screen1Script>(); Add<CharacterScript>(); Add<Drag>("tissue"); break;
			case 4: Add<screen2Script>(); Add<CharacterScript>(); break;
			case 5: Add<mixingSceneScript>(); break;
			case 6: Add<FSCMainScript>(); Add<Rating>("RatingDialog"); break;
			case 7: Add<StoreScene>(); break;
		}
	}

	static T Add<T>(string on = null) where T : Component
	{
		// Find makes a blank object when none has the name, so each script sits on an object named
		// after its type unless on names another.
		return GameObject.Find(on ?? typeof(T).Name).AddComponent<T>();
	}

	/// <summary>Runs one command as typed, then one frame (wait runs its own frames).</summary>
	public static void Command(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		string rest = string.Join(" ", words.Skip(1));
		// For drag and place the last two words are x and y, and the name is everything between:
		// "drag my toy 2 3" gives the name "my toy" at (2, 3).
		string name = string.Join(" ", words.Skip(1).Take(words.Length - 3));
		switch (words[0])
		{
			case "wait":
				// Seconds become frames at 30 a second, rounded: "wait 0.5" runs 15 frames. It
				// returns without the one extra frame that other commands run.
				for (int frames = (int)Math.Round(Number(words[1]) / Runtime.FrameLength); frames > 0 && !Runtime.Quit; frames--)
					Runtime.Frame();
				return;
			case "tap":
				// For tap the last word is the message, and it is sent to every live script, not
				// only to the named object's.
				name = string.Join(" ", words.Skip(1).Take(words.Length - 2));
				if (GameObject.Find(name).GetComponent<tk2dButton>().enabled)
					Runtime.Send(words[words.Length - 1]);
				else
					Runtime.Write(name + "'s button is disabled");
				break;
			case "send":
				Runtime.Send(rest);
				break;
			case "key" when Enum.TryParse(rest, true, out KeyCode key):
				Runtime.KeyDown = key;
				break;
			case "drag":
				var dragged = GameObject.Find(name);
				// A fresh BoxCollider has zero size and so intersects nothing; this gives it a
				// unit box.
				dragged.GetComponent<BoxCollider>().size = new Vector3(1, 1, 1);
				if (held != dragged || !Runtime.Objects.Contains(held))
				{
					held = dragged;
					Runtime.MousePosition = dragged.transform.position;
					Runtime.Send("OnMouseDown", held);
				}
				Runtime.MousePosition = new Vector3(Number(words[words.Length - 2]), Number(words[words.Length - 1]), 0);
				Runtime.Send("OnMouseDrag", held);
				break;
			case "release":
				// Skips OnMouseUp when the held object was destroyed or a level load has cleared
				// it.
				if (held != null && Runtime.Objects.Contains(held))
					Runtime.Send("OnMouseUp", held);
				held = null;
				break;
			case "place":
				var placed = GameObject.Find(name);
				placed.transform.position = new Vector3(Number(words[words.Length - 2]), Number(words[words.Length - 1]), placed.transform.position.z);
				placed.GetComponent<BoxCollider>().size = new Vector3(1, 1, 1);
				break;
			case "show":
				Runtime.Write(Show(rest));
				break;
			default:
				Runtime.Write("unknown command: " + line);
				return;
		}
		// One frame after each command lets Start, Update, coroutines, destroys and a pending
		// level load take effect before the next command.
		Runtime.Frame();
	}

	/// <summary>Position, shown or hidden, and what the object has of sprite, button, animator and sound.</summary>
	static string Show(string name)
	{
		var shown = GameObject.Find(name);
		var at = shown.transform.position;
		string line = name + ": at (" + Text(at.x) + ", " + Text(at.y) + ", " + Text(at.z) + "), "
			+ (shown.activeSelf && (!shown.TryGetComponent(out Renderer renderer) || renderer.enabled) ? "shown" : "hidden");
		if (shown.TryGetComponent(out tk2dSprite sprite))
			line += ", sprite " + (sprite.SpriteName ?? "-") + " alpha " + Text(sprite.color.a);
		if (shown.TryGetComponent(out tk2dButton button))
			line += ", button " + (button.enabled ? "enabled" : "disabled");
		if (shown.TryGetComponent(out Animator animator))
			line += ", animator " + (animator.enabled ? "on" : "off") + " at " + Text(animator.GetCurrentAnimatorStateInfo(0).normalizedTime);
		if (shown.TryGetComponent(out AudioSource sound))
			line += ", sound " + (sound.isPlaying ? "playing" : "stopped");
		return line;
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static string Text(float number)
	{
		// Up to three decimals with trailing zeros dropped: 1.5 shows as 1.5, 2 as 2 and 0.33333
		// as 0.333.
		return number.ToString("0.###", CultureInfo.InvariantCulture);
	}
}
