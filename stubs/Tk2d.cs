// Plain stand-in for 2D Toolkit (tk2d), the game's sprite renderer: sprites keep the name last set,
// their colour and their collection; nothing is drawn.
using UnityEngine;

public class tk2dSpriteCollectionData
{
}

public class tk2dSprite : Component
{
	public Color color = new Color(1, 1, 1, 1);
	public tk2dSpriteCollectionData Collection = new tk2dSpriteCollectionData();
	/// <summary>The sprite name last set; read by the host and the tests.</summary>
	public string SpriteName { get; private set; }

	public void SetSprite(string name)
	{
		SpriteName = name;
	}
}

public class tk2dSpriteAnimationClip
{
	public string name;
}

public class tk2dSpriteAnimator : Behaviour
{
	public bool Playing { get; private set; }

	public void Play()
	{
		Playing = true;
	}

	public void Stop()
	{
		Playing = false;
	}

	public tk2dSpriteAnimationClip GetClipByName(string name)
	{
		return new tk2dSpriteAnimationClip { name = name };
	}
}

/// <summary>The host reads enabled before it delivers a tap.</summary>
public class tk2dButton : Behaviour
{
}
