/*
 * Runs a mixing mini-game in which the player drags bottles onto a container, watches each one
 * pour, then taps a spoon to stir and finish. Start picks which bottles can be dragged from
 * GameManager.Instance.selected and hides or freezes every later effect. Update polls collider
 * overlaps and starts one RunAnimations coroutine per bottle. When all the selected bottles have
 * played, it enables the spoon button. SpoonPressed then plays a fixed timed sequence and hands
 * off to GoBackToScene, which marks the mini-game finished and loads another level.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class mixingSceneScript : MonoBehaviour 
{	
	/// <summary>
	/// Guards against GoBackToScene being started more than once, so the level load is requested
	/// only once.
	/// </summary>
	private bool isloadLevelCalled;
	/// <summary>
	/// Set at the start of SpoonPressed. Once true, Update stops re-enabling the spoon button and
	/// stops requesting its punch tween.
	/// </summary>
	private bool isSpoonPressed;
	/// <summary>
	/// Rest positions that RunAnimations snaps each bottle back to once its pour ends. They are
	/// assigned in Start.
	/// </summary>
	private Vector2 bottle2Pos;
	private Vector2 bottle4Pos;
	private Vector2 bottle5Pos;
	private Vector2 bottle1Pos;
	private Vector2 bottle3Pos;
	/// <summary>
	/// One flag per bottle, indexed in Update's check order rather than by bottle number: 0 is
	/// bottle2, 1 is bottle4, 2 is bottle5, 3 is bottle1 and 4 is bottle3.
	/// </summary>
	private bool[] isCollided = new bool[5];
	
	// Use this for initialization
	void Start () 
	{
		for(int i =0;i<5;i++)
		{
			isCollided[i]=false;
		}
		GameManager.Instance.DisableTk2dAnimator("spoon3");
		// Selection 0 makes bottles 2, 4 and 5 draggable, and selection 1 makes bottles 1 to 4
		// draggable. The bottles not listed get no Drag component, and any other value leaves
		// every bottle fixed.
		if(GameManager.Instance.selected ==0)
		{
			GameObject.Find("sample").GetComponent<tk2dSprite>().SetSprite("Untitled-2_0001_3");
			GameObject.Find("bottle2").AddComponent<Drag>();
			GameObject.Find("bottle4").AddComponent<Drag>();
			GameObject.Find("bottle5").AddComponent<Drag>();

		}
		else if(GameManager.Instance.selected ==1)
		{
			GameObject.Find("sample").GetComponent<tk2dSprite>().SetSprite("sample 2");
			GameObject.Find("bottle1").AddComponent<Drag>();
			GameObject.Find("bottle2").AddComponent<Drag>();
			GameObject.Find("bottle3").AddComponent<Drag>();
			GameObject.Find("bottle4").AddComponent<Drag>();
		}
		
		bottle1Pos = new Vector2(2.001719f,0.2467003f);
		bottle2Pos = new Vector2(0.7540212f,0.1f);
		bottle3Pos = new Vector2(-0.6993992f,2.068626f);
		bottle4Pos = new Vector2(0.5131f,2.0f);
		bottle5Pos = new Vector2(-1.937703f,2.0f);
		isloadLevelCalled = false;
		
		GameObject.Find("spoon").GetComponent<tk2dButton>().enabled = false;
		GameObject.Find("spoon2").GetComponent<Animator>().enabled = false;
		GameObject.Find("drop").GetComponent<Animator>().enabled = false ;
		// Covers bottle1 to bottle5, since i runs from 1 to 5. Each bottle's animator is disabled
		// here and is turned on only when RunAnimations starts for that bottle.
		for(int i =1;i<6;i++)
		{
			GameManager.Instance.DisableRenderer("bottle"+i+"Drop");
			GameManager.Instance.DisableUnityAnimator("bottle"+i+"Drop");
			GameManager.Instance.DisableUnityAnimator("bottle"+i);
		}
		
		GameObject.Find("water1").GetComponent<Animator>().enabled = false ;
		GameObject.Find("spoon").GetComponent<Animator>().enabled = false ;
			
		GameObject.Find("drop").renderer.enabled = false ;
		GameObject.Find("water2").renderer.enabled = false ;
		GameObject.Find("water2Front").renderer.enabled = false ;
		GameObject.Find("waterWhirl").renderer.enabled = false ;
		GameObject.Find("waterWhirl2").renderer.enabled = false ;
		GameObject.Find("spoon2").renderer.enabled = false ;
		GameObject.Find("spoon3").renderer.enabled = false ;
		GameObject.Find("portion").renderer.enabled = false ;
	}

	
	// Update is called once per frame
	void Update () 
	{
		// The overlap is tested every frame, so the isCollided flag makes each bottle trigger only
		// once. The Drag component is removed so the player can no longer move the bottle while it
		// pours.
		if(GameObject.Find("bottle2Collider").collider.bounds.Intersects(GameObject.Find("containerCollider").collider.bounds) && !isCollided[0])
		{
			isCollided[0]= true;
			Destroy(GameObject.Find("bottle2").GetComponent<Drag>());
			StartCoroutine(RunAnimations("bottle2","bottle2Drop","bottle2Cork",bottle2Pos));
		}
		if(GameObject.Find("bottle4Collider").collider.bounds.Intersects(GameObject.Find("containerCollider").collider.bounds) && !isCollided[1])
		{
			isCollided[1]= true;
			Destroy(GameObject.Find("bottle4").GetComponent<Drag>());
			StartCoroutine(RunAnimations("bottle4","bottle4Drop","bottle4Cork",bottle4Pos));
		}
		if(GameObject.Find("bottle5Collider").collider.bounds.Intersects(GameObject.Find("containerCollider").collider.bounds) && !isCollided[2])
		{
			isCollided[2]= true;
			Destroy(GameObject.Find("bottle5").GetComponent<Drag>());
			StartCoroutine(RunAnimations("bottle5","bottle5Drop","bottle5Cork",bottle5Pos));
		}
		if(GameObject.Find("bottle1Collider").collider.bounds.Intersects(GameObject.Find("containerCollider").collider.bounds) && !isCollided[3])
		{
			isCollided[3] = true;
			Destroy(GameObject.Find("bottle1").GetComponent<Drag>());
			StartCoroutine(RunAnimations("bottle1","bottle1Drop","bottle1Cork",bottle1Pos));
		}
		if(GameObject.Find("bottle3Collider").collider.bounds.Intersects(GameObject.Find("containerCollider").collider.bounds) && !isCollided[4])
		{
			isCollided[4] = true;
			Destroy(GameObject.Find("bottle3").GetComponent<Drag>());
			StartCoroutine(RunAnimations("bottle3","bottle3Drop","bottle3Cork",bottle3Pos));
		}	
		// A bottle counts as poured once its animation is more than 90% through. These checks
		// repeat every frame after that until the spoon is pressed, so the punch tween is
		// requested again each frame while the spoon waits for its tap.
		if(GameManager.Instance.selected ==0 && !isSpoonPressed)
		{
			// The checks are nested so the spoon becomes active only when all three bottles of
			// selection 0 are past 90% of their current animation state.
			if(GameObject.Find("bottle2").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >0.9f)
			{
				if(GameObject.Find("bottle4").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >0.9f)
				{
					if(GameObject.Find("bottle5").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >0.9f)
					{
						iTween.PunchScale(GameObject.Find("spoon"),iTween.Hash("x",0.3,
	                                           			  "y",0.3,
	                                           			  "time",1,
	                                            		  "easetype",iTween.EaseType.easeInBack,
	                                                                 "loopType",iTween.LoopType.loop));
						GameObject.Find("spoon").GetComponent<tk2dButton>().enabled = true;
					}
				}
			}
		}
		else if(GameManager.Instance.selected ==1 && !isSpoonPressed)
		{
			// Selection 1 needs four bottles to pass the threshold instead of three.
			if(GameObject.Find("bottle2").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >0.9f)
			{
				if(GameObject.Find("bottle4").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >0.9f)
				{
					if(GameObject.Find("bottle1").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >0.9f)
					{
						if(GameObject.Find("bottle3").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >0.9f)
						{
							iTween.PunchScale(GameObject.Find("spoon"),iTween.Hash("x",0.3,
							                                           			  "y",0.3,
							                                           			  "time",1,
							                                            		  "easetype",iTween.EaseType.easeInBack,
							                                                                 "loopType",iTween.LoopType.loop));
							GameObject.Find("spoon").GetComponent<tk2dButton>().enabled = true;
						}
					}
				}
			}
		}

		
		if(GameObject.Find("spoon2collider").collider.bounds.Intersects(GameObject.Find("dropCollider").collider.bounds))
		{
		}
	}
	
	
	/// <summary>
	/// Plays one bottle's pour over about 3.1 seconds. The bottle animator starts and its cork
	/// hides. After 1.3 s the drop sprite appears and animates. After another 1.8 s the drop sound
	/// plays, the bottle jumps to pos and the cork shows again.
	/// </summary>
	IEnumerator RunAnimations(string bottle , string drop , string cork , Vector2 pos)
	{
		GameObject.Find(bottle).GetComponent<Animator>().enabled = true;
		GameObject.Find(cork).renderer.enabled = false;
		yield return new WaitForSeconds(1.3f);
		GameObject.Find(drop).renderer.enabled = true ;
		GameObject.Find(drop).GetComponent<Animator>().enabled = true ;
		yield return new WaitForSeconds(1.8f);
		GameObject.Find("dropSound").GetComponent<AudioSource>().Play();
		// Only x and y are given, because a Vector2 assigned to transform.position gets z = 0.
		GameObject.Find(bottle).transform.position = pos;
		GameObject.Find(cork).renderer.enabled = true;
	}
	
	/// <summary>
	/// Runs the stir and finish sequence on a fixed timeline of waits: 3 s of stirring, 2 s of the
	/// second spoon pose, then 1 s before the portion appears and 2 s before the spoon sprite
	/// changes, about 8 s in all.
	/// </summary>
	IEnumerator SpoonPressed()
	{
		// The flag is set before anything else so that Update, on its next frame, stops
		// re-enabling the button it is disabling here.
		isSpoonPressed = true;
		GameObject.Find("spoon").GetComponent<tk2dButton>().enabled = false;
		// Removing the iTween components and then calling iTween.Stop ends the looping punch scale
		// that Update kept requesting on the spoon.
		Destroy(GameObject.Find("spoon").GetComponent<iTween>());
		Destroy(GameObject.Find("spoon2").GetComponent<iTween>());
		GameObject.Find("spoon").GetComponent<Animator>().enabled = true;
		GameObject.Find("water1").GetComponent<Animator>().enabled = true;
		iTween.Stop(GameObject.Find("spoon"));
		
		
		// All five drop sprites are hidden whatever the selection, since hiding one that was never
		// shown has no effect.
		GameObject.Find("bottle2Drop").renderer.enabled = false ;
		GameObject.Find("bottle4Drop").renderer.enabled = false ;
		GameObject.Find("bottle5Drop").renderer.enabled = false ;
		GameObject.Find("bottle1Drop").renderer.enabled = false ;
		GameObject.Find("bottle3Drop").renderer.enabled = false ;
		
		GameObject.Find("water1").renderer.enabled = true ;
		GameObject.Find("water1Front").renderer.enabled = true ;
		GameObject.Find("waterWhirl").renderer.enabled = true ;
		
		yield return new WaitForSeconds(3);
		// Slides the "bottle" object to x = 2 over 1.5 s while the stirring continues, because
		// MoveTo does not block the coroutine.
		iTween.MoveTo( GameObject.Find("bottle") , 
	              iTween.Hash( "x", 2, 
	                          "easeType" , iTween.EaseType.easeInOutBack,
	                          "time" , 1.5f , 
	                         "oncomplete" , string.Empty, "oncompletetarget", gameObject));
		
		GameObject.Find("waterWhirl").renderer.enabled = false ;
		GameObject.Find("spoon").renderer.enabled = false ;
		GameObject.Find("waterWhirl2").renderer.enabled = true ;
		GameObject.Find("spoon2").renderer.enabled = true ;
		GameObject.Find("spoon2").GetComponent<Animator>().enabled = true ;
		
		yield return new WaitForSeconds(2);
		GameObject.Find("water1").GetComponent<Animator>().enabled = false ;
		Debug.Log("spoon2 animation completed");
		
		GameObject.Find("waterWhirl2").renderer.enabled = false ;
		GameObject.Find("spoon2").renderer.enabled = false ;
		
		GameObject.Find("spoon3").renderer.enabled = true ;
		GameManager.Instance.EnableTk2dAnimator("spoon3");
		yield return new WaitForSeconds(1);
		GameObject.Find("portion").renderer.enabled = true ;
		yield return new WaitForSeconds(2);
		GameObject.Find("spoon3").GetComponent<tk2dSprite>().SetSprite("spoon 1 new");
		
		// Starting GoBackToScene behind this flag keeps a repeated SpoonPressed run from loading
		// the level twice.
		if(!isloadLevelCalled)
		{
			isloadLevelCalled= true;
			StartCoroutine(GoBackToScene());
		}
	}
	
	
	
	
	/// <summary>
	/// Plays the pouring sound and waits 3 s so it can be heard before the scene changes. It sets
	/// the GameManager finished flag before loading level 4, so the flag is in place before the
	/// next scene loads.
	/// </summary>
	IEnumerator GoBackToScene()
	{
		GameObject.Find("pouringSound").GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(3);
		GameManager.Instance.isMiniGameFinished = true;
		Application.LoadLevel(4);
	}


}
