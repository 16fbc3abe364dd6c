/*
 * A process-wide singleton holds plain state shared across scenes: the selected character index,
 * several flags and a timer. It also offers helpers that find a scene object by name and toggle
 * its renderer, animators or button, or change its sprite. Each helper calls GameObject.Find, so
 * the named object and the component it touches must exist at the time of the call. The two unlock
 * methods write false to keys that LockInApps sets true on first launch.
 */
using UnityEngine;

public class GameManager {
	
	#region PRIVATE_MEMBERS
	private static GameManager instance;
	#endregion

	#region PUBLIC_MEMBERS
	/// <summary>
	/// CharacterScript and FSCMainScript read 0 as the boy and 1 as the girl.
	/// </summary>
	public int selected;
	public bool isMiniGameFinished;
	public bool isWaitCalled;
	public bool isMainMenu;
	public bool isReturningFromStore;
	public float count;
	#endregion
	
	#region PROPERTIES
	
	private GameManager() {
	
	}

	public static GameManager Instance {
	get {
				if (instance == null){
						instance = new GameManager();
				}
				return instance;
		}
	}
	
	#endregion	
	
	#region PUBLIC_METHODS

	public void unlockGirlCharacter() 
	{
		PlayerPrefsX.SetBool(AppConstants.BOY_LOCKED, false);
	}
	
	public void unlockRemoveAds() 
	{
		PlayerPrefsX.SetBool(AppConstants.REMOVEADS_LOCKED, false);
		// The banner is also hidden, but only when GSSdk reports an Admob banner.
		if (GSSdk.Instance.admobBanner)
			GSSdk.Instance.HideBanner();
	}
	
	public void Wait()
	{
		Debug.Log(count);
		if(!isWaitCalled)
		{
			// Called once per frame, this adds the frame time. For example, 60 frames at 1/60 s
			// add 1 to count.
			count += Time.deltaTime;
		}
	}
	
	public void Fade(string obj, ref float alpha)
	{
		// Starting from alpha 1, each call sets the sprite to alpha and then lowers alpha by
		// 0.005. The check reads the sprite's current alpha, so fading stops after about 180
		// calls, when the sprite drops below 0.1.
		if(GameObject.Find(obj).GetComponent<tk2dSprite>().color.a >= 0.1)
		{
			GameObject.Find (obj).GetComponent<tk2dSprite>().color = new Color(1,1,1,alpha);
			alpha = alpha- 0.005f;
		}		
	}
	
	public void DisableRenderer(string obj)
	{
		GameObject.Find (obj).renderer.enabled = false;
	}
	
	public void DisableUnityAnimator(string obj)
	{
		GameObject.Find (obj).GetComponent<Animator>().enabled = false;
	}
	
	public void DisableTk2dAnimator(string obj)
	{
		GameObject.Find (obj).GetComponent<tk2dSpriteAnimator>().enabled = false;
	}
	
	public void EnableRenderer(string obj)
	{
		GameObject.Find (obj).renderer.enabled = true;
	}
	
	public void EnableUnityAnimator(string obj)
	{
		GameObject.Find (obj).GetComponent<Animator>().enabled = true;
	}
	
	public void EnableTk2dAnimator(string obj)
	{
		// Enables the animator that DisableTk2dAnimator turned off, then plays it.
		GameObject.Find (obj).GetComponent<tk2dSpriteAnimator>().enabled = true;
		GameObject.Find (obj).GetComponent<tk2dSpriteAnimator>().Play();
	}
	
	public void DisableButton(string obj)
	{
		GameObject.Find (obj).GetComponent<tk2dButton>().enabled = false;
	}
	
	public void SetDifferentSprite(string obj, string sprite)
	{
		GameObject.Find (obj).GetComponent<tk2dSprite>().SetSprite(sprite);
	}
	#endregion
}
