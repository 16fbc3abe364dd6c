/*
 * Runs a feeding scene followed by a cleaning step. Start hides the alternate sprites, stops
 * animations and particles, disables every step button and pulses the napkin; if GameManager
 * reports the mini game finished, it shows the second portion bottle instead. The button
 * coroutines each disable their own button and enable the next one (napkin, cap, jug, milk,
 * feeder), which fixes the order of the steps. Update polls flags set by those coroutines and
 * collider overlaps every frame to drive the drop, the draggable puff, the fading of two redness
 * patches and, once both have faded, the load of level 6.
 */
using UnityEngine;
using System.Collections;

public class screen2Script : MonoBehaviour 
{
	bool isInRedness = false;
	bool isParticlesPlayed1 = false;
	bool isParticlesPlayed2 = false;
	/// <summary>
	/// Splits FeederPressed into a first press, which puts the cap back, and a second press, which
	/// does the feeding.
	/// </summary>
	bool isAlreadyEntered = false;
	/// <summary>
	/// Set two seconds after the second feeder press; from then on, Update issues the portion
	/// bottle pulse and slide on every frame.
	/// </summary>
	bool isFeeded = false;
	/// <summary>
	/// Set on the first portionBottle2 press, before its one second wait, so a second press inside
	/// that second already takes the animator branch.
	/// </summary>
	bool isPuffAppeared = false;
	/// <summary>
	/// Passed by ref to GameManager.Fade for redness1 (alpha) and redness2 (alpha2); Start sets
	/// both to 1.
	/// </summary>
	float alpha;
	float alpha2;
	bool isRednessRemoved = false;
	bool isBottleCollidedWithPuff = false;
	/// <summary>
	/// Makes sure Drag is added to the puff and the pointers are shown only once after the drop
	/// animation ends.
	/// </summary>
	bool isDragAttached = false;
	bool isRubSound;
	// Use this for initialization
	void Start ()
	{
		isRubSound = false;
		// The rub sound is started while the puff overlaps a patch, so it starts stopped and the
		// flag starts false to match.
		GameObject.Find("rubSound").GetComponent<AudioSource>().Stop();
		isParticlesPlayed1 = false;
		isParticlesPlayed2 = false;
		// GameManager's count and isWaitCalled are shared with other scenes, so they are reset
		// here so that the Wait count toward level 6 starts from zero.
		GameManager.Instance.isWaitCalled = false;
		GameManager.Instance.count = 0;
		GameObject.Find("glowParticle1").renderer.sortingOrder = 10;
		GameObject.Find("glowParticle1").GetComponent<ParticleSystem>().Stop();
		GameObject.Find("glowParticle2").renderer.sortingOrder = 10;
		GameObject.Find("glowParticle2").GetComponent<ParticleSystem>().Stop();

		alpha = alpha2 = 1;

		isDragAttached = false;
		isBottleCollidedWithPuff = false;
		isRednessRemoved = false;
		isFeeded = false;
		isAlreadyEntered = false;
		isPuffAppeared = false;
		// The puff is not draggable until the drop animation has played; Update adds Drag back at
		// that point.
		Destroy(GameObject.Find("puff").GetComponent<Drag>());
		GameObject.Find("feeder").GetComponent<tk2dButton>().enabled = false;
		GameObject.Find("cap").GetComponent<tk2dButton>().enabled = false;
		GameObject.Find("jug").GetComponent<tk2dButton>().enabled = false;
		GameObject.Find("milk").GetComponent<tk2dButton>().enabled = false;
		GameObject.Find("portionBottle2").GetComponent<tk2dButton>().enabled = false;
		// The pulsing napkin is the first step of the sequence; its button is not disabled here,
		// unlike the other step buttons.
		iTween.PunchScale(GameObject.Find("napkin"), iTween.Hash("x",0.1, "y", 0.1, "time",1, "easetype", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.loop));

		GameObject.Find("jug2").GetComponent<tk2dSpriteAnimator>().Stop();
		GameObject.Find("water").GetComponent<tk2dSpriteAnimator>().Stop();
		GameObject.Find("waterAndmilk").GetComponent<tk2dSpriteAnimator>().Stop();
		GameObject.Find("powder").GetComponent<tk2dSpriteAnimator>().Stop();
		GameObject.Find("portionBottle2").GetComponent<Animator>().enabled = false;
		GameObject.Find("drop").GetComponent<Animator>().enabled = false;
		GameObject.Find("napkin2").renderer.enabled = false;
		GameObject.Find("cap2").renderer.enabled = false;
		GameObject.Find("jug2").renderer.enabled = false;
		GameObject.Find("milk2").renderer.enabled = false;
		GameObject.Find("feeder2").renderer.enabled = false;
		GameObject.Find("puff").renderer.enabled = false;
		GameObject.Find("portionBottle2").renderer.enabled = false;
		GameObject.Find("drop").renderer.enabled = false;
		GameObject.Find ("pointer").renderer.enabled = false;
		iTween.PunchScale(GameObject.Find ("pointer"), iTween.Hash("x",0.4, "y", 0.4, "time",1, "easetype", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.loop));
		GameObject.Find ("pointer2").renderer.enabled = false;
		iTween.PunchScale(GameObject.Find ("pointer2"), iTween.Hash("x",0.4, "y", 0.4, "time",1, "easetype", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.loop));

		// When the mini game is finished, the feeding props are hidden and the second portion
		// bottle becomes the only active button, so the scene goes straight to the cleaning step.
		if(GameManager.Instance.isMiniGameFinished)
		{
			GameObject.Find("cap").renderer.enabled = false;
			GameObject.Find("jug").renderer.enabled = false;
			GameObject.Find("milk").renderer.enabled = false;
			GameObject.Find("feeder").renderer.enabled = false;
			GameObject.Find("napkin").renderer.enabled = false;
			GameObject.Find("portionBottle").renderer.enabled = false;
			iTween.PunchScale(GameObject.Find("portionBottle2"), iTween.Hash("x",0.4, "y", 0.4, "time",1, "easetype", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.loop));
			GameObject.Find("portionBottle2").renderer.enabled = true;
			GameObject.Find ("portionBottle2").GetComponent<tk2dButton>().enabled = true;
			GameObject.Find("portionBottle").GetComponent<tk2dButton>().enabled = false;
		}
		GameObject.Find("water").renderer.enabled = false;
		GameObject.Find ("waterAndmilk").renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isFeeded)
		{
			iTween.PunchScale(GameObject.Find("portionBottle"), iTween.Hash("x",0.1, "y", 0.1, "time",1, "easetype", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.loop));
			// Slides the portion bottle to x = 0 over 1.5 seconds; the empty oncomplete names no
			// callback.
			iTween.MoveTo(GameObject.Find("portionBottle"), iTween.Hash("x",0, "easeType", iTween.EaseType.easeInOutBack,"time",1.5f,"oncomplete","", "oncompletetarget", gameObject));			 
			GameObject.Find("jug").renderer.enabled = false;
			GameObject.Find("milk").renderer.enabled = false;
			GameObject.Find("feeder2").renderer.enabled = false;
		}
		if(isPuffAppeared)
		{
			// Checked every frame while the puff is shown; the drop sound starts only when it is not
			// already playing, so it is not cut off on each frame the colliders overlap.
			if(GameObject.Find("portionCollider").collider.bounds.Intersects(GameObject.Find ("dropCollider").collider.bounds))
			{
				if(!GameObject.Find ("dropSound").GetComponent<AudioSource>().isPlaying)
					GameObject.Find ("dropSound").GetComponent<AudioSource>().Play();
				// Stays true after this, so the drop animation check below keeps running on later
				// frames even after the colliders stop overlapping.
				isBottleCollidedWithPuff = true;
				Debug.Log("collided");
				GameObject.Find("drop").renderer.enabled = true;
				GameObject.Find ("drop").GetComponent<Animator>().enabled = true;
			}

		}
		if(isBottleCollidedWithPuff)
		{
			// normalizedTime passes 0.99 when the drop animation reaches the end of its first
			// pass; only then does the bottle switch to the "bottle" sprite from the dummy
			// collection and the puff become draggable.
			if(GameObject.Find("drop").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime > 0.99f)
			{
				GameObject.Find("portionBottle2").GetComponent<tk2dSprite>().Collection = GameObject.Find("dummy").GetComponent<tk2dSprite>().Collection;
				GameObject.Find("portionBottle2").GetComponent<tk2dSprite>().SetSprite("bottle");
				if(!isDragAttached)
				{
					iTween.PunchScale(GameObject.Find("puff"), iTween.Hash("x",0.1, "y", 0.1, "time",1, "easetype", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.loop));
					GameObject.Find ("pointer").renderer.enabled = true;
					GameObject.Find ("pointer2").renderer.enabled = true;
					isDragAttached = true;
					GameObject.Find("puff").AddComponent<Drag>();
				}
			}
		}
		// Both redness checks stop once the two patches have been cleared and isRednessRemoved is
		// set.
		if(!isRednessRemoved)
		{
			if(GameObject.Find ("puff").collider.bounds.Intersects(GameObject.Find ("rednessCollider1").collider.bounds))
			{
				isInRedness = true;
				Debug.Log("inside Redness");
				GameManager.Instance.Fade("redness1",ref alpha);
				// Starts the rub sound if the flag is clear; once the sound has ended, clears the
				// flag so that it starts again on the next overlapping frame.
				if(!isRubSound)
				{
					Debug.Log("inside if");
					isRubSound = true;
					GameObject.Find("rubSound").GetComponent<AudioSource>().Play();
				}
				else
				{
					Debug.Log("inside else");
					if(!GameObject.Find("rubSound").GetComponent<AudioSource>().isPlaying)
					{
						Debug.Log("inside isplaying");
						GameObject.Find("rubSound").GetComponent<AudioSource>().Stop();
						isRubSound = false;
					}
				}
			}
			// Works like the first patch but fades alpha2, and it shares isRubSound with it, so
			// overlapping both patches restarts the rub sound at most once between endings.
			if(GameObject.Find ("puff").collider.bounds.Intersects(GameObject.Find ("rednessCollider2").collider.bounds))
			{
				isInRedness = true;
				GameManager.Instance.Fade("redness2",ref alpha2);
				if(!isRubSound)
				{
					Debug.Log("inside if");
					isRubSound = true;
					GameObject.Find("rubSound").GetComponent<AudioSource>().Play();
				}
				else
				{
					Debug.Log("inside else");
					if(!GameObject.Find("rubSound").GetComponent<AudioSource>().isPlaying)
					{
						Debug.Log("inside isplaying");
						GameObject.Find("rubSound").GetComponent<AudioSource>().Stop();
						isRubSound = false;
					}
				}
			}	
		
		}
		// An alpha below 0.1 counts as cleared; the flag makes the glow particles play only once,
		// while the pointer is hidden on every frame. Clearing redness1 hides pointer2, and
		// clearing redness2 hides pointer.
		if(GameObject.Find("redness1").GetComponent<tk2dSprite>().color.a < 0.1f)
		{
			if(!isParticlesPlayed1)
			{
				isParticlesPlayed1 = true;
				GameObject.Find ("glowParticle1").GetComponent<ParticleSystem>().Play();
			}
			GameObject.Find ("pointer2").renderer.enabled = false;
		}
		if(GameObject.Find("redness2").GetComponent<tk2dSprite>().color.a < 0.1f)
		{
			if(!isParticlesPlayed2)
			{
				isParticlesPlayed2 = true;
				GameObject.Find ("glowParticle2").GetComponent<ParticleSystem>().Play();
			}
			GameObject.Find ("pointer").renderer.enabled = false;
		}

		// This block is not guarded by isRednessRemoved, so once both patches are cleared it runs
		// every frame, and that keeps calling GameManager.Wait until count reaches 4.
		if(GameObject.Find("redness1").GetComponent<tk2dSprite>().color.a < 0.1f)
		{
			if(GameObject.Find("redness2").GetComponent<tk2dSprite>().color.a < 0.1f)
			{
				GameObject.Find("rubSound").GetComponent<AudioSource>().Stop();
				// Removes the iTween component so the puff stops pulsing.
				Destroy(GameObject.Find("puff").GetComponent<iTween>());
				// selected 0 and 1 choose the boy or girl lip sprite; any other value leaves the
				// lips sprite unchanged.
				if(GameManager.Instance.selected == 0)
				{
					GameManager.Instance.SetDifferentSprite("lips","baby boy_lip 3");
				}
				else if(GameManager.Instance.selected == 1)
				{
					GameManager.Instance.SetDifferentSprite("lips","baby girl_lips_3");
				}
				GameManager.Instance.DisableTk2dAnimator("lips");
				GameManager.Instance.DisableTk2dAnimator("leftEye");
				GameManager.Instance.DisableTk2dAnimator("rightEye");
				// Returns the puff to a fixed resting position and removes Drag so it can no
				// longer be moved.
				GameObject.Find("puff").transform.position = new Vector2(1.842013f,-3.487532f);
				Destroy(GameObject.Find("puff").GetComponent<Drag>());
				isRednessRemoved = true;
				GameManager.Instance.Wait();
				// Example: on each frame Wait runs and count is compared with 4; on the first
				// frame it is 4 or more, level 6 is loaded and isWaitCalled is set.
				if(GameManager.Instance.count >= 4f)
				{
					Application.LoadLevel(6);
					GameManager.Instance.isWaitCalled = true;
				}
			}
		}
	}

	
	/// <summary>
	/// Napkin handler: hides the napkin, shows napkin2 after 0.3 seconds, then after one more
	/// second enables and pulses the cap button.
	/// </summary>
	IEnumerator NapkinPressed()
	{
		GameObject.Find ("popupSound").GetComponent<AudioSource>().Play();
		GameObject.Find("napkin").GetComponent<tk2dButton>().enabled = false;
		GameObject.Find("napkin").renderer.enabled = false;
		yield return new WaitForSeconds(0.3f);
		GameObject.Find("napkin2").renderer.enabled = true;
		yield return new WaitForSeconds(1f);
		GameObject.Find("cap").GetComponent<tk2dButton>().enabled = true;
		iTween.PunchScale(GameObject.Find("cap"), iTween.Hash("x",0.4, "y", 0.4, "time",1, "easetype", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.loop));

	}
	IEnumerator CapPressed()
	{
		// The cap's pulse tween is removed before the swap so that the hidden cap stops scaling.
		Destroy(GameObject.Find("cap").GetComponent<iTween>());
		GameObject.Find("cap").GetComponent<tk2dButton>().enabled = false;
		GameObject.Find("cap").renderer.enabled = false;
		GameObject.Find("cap2").renderer.enabled = true;
		yield return new WaitForSeconds(1f);
		GameObject.Find("jug").GetComponent<tk2dButton>().enabled = true;
		iTween.PunchScale(GameObject.Find("jug"), iTween.Hash("x",0.1, "y", 0.1, "time",1, "easetype", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.loop));

	}
	/// <summary>
	/// Jug step: shows the pouring jug, waits 2 seconds, pours water with sound for 3 seconds, then
	/// replaces the jug with the "jug_black" sprite from the dummy collection and enables the milk
	/// button.
	/// </summary>
	IEnumerator JugPressed()
	{
		GameObject.Find("jug").GetComponent<tk2dButton>().enabled = false;
		Destroy(GameObject.Find("jug").GetComponent<iTween>());		
		GameObject.Find("jug").renderer.enabled = false;
		GameObject.Find ("jug2").renderer.enabled = true;
		GameObject.Find ("jug2").GetComponent<tk2dSpriteAnimator>().Play();
		yield return new WaitForSeconds(2f);
		GameObject.Find("pouringSound").GetComponent<AudioSource>().Play();
		GameObject.Find ("water").renderer.enabled = true;
		GameObject.Find("water").GetComponent<tk2dSpriteAnimator>().Play();
		yield return new WaitForSeconds(3f);
		GameObject.Find("pouringSound").GetComponent<AudioSource>().Stop();
		GameObject.Find ("jug2").GetComponent<tk2dSpriteAnimator>().Stop();
		GameObject.Find ("water").GetComponent<tk2dSpriteAnimator>().Stop();
		GameObject.Find("jug").GetComponent<tk2dSprite>().Collection = GameObject.Find("dummy").GetComponent<tk2dSprite>().Collection;
		GameObject.Find("jug").GetComponent<tk2dSprite>().SetSprite("jug_black");
		GameObject.Find ("jug").renderer.enabled = true;
		GameObject.Find("jug2").renderer.enabled = false;
		GameObject.Find("milk").GetComponent<tk2dButton>().enabled = true;
		iTween.PunchScale(GameObject.Find("milk"), iTween.Hash("x",0.1, "y", 0.1, "time",1, "easetype", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.loop));
	}
	/// <summary>
	/// Feeder handler with two presses, told apart by isAlreadyEntered; the feeder button stays
	/// enabled between them.
	/// </summary>
	IEnumerator FeederPressed()
	{
		if(!isAlreadyEntered)
		{
			isAlreadyEntered = true;
			// Pauses the feeder's pulse tween for the one second wait.
			GameObject.Find ("feeder").GetComponent<iTween>().enabled = false;
			GameObject.Find ("cap").renderer.enabled = true;
			GameObject.Find ("cap2").renderer.enabled = false;
			yield return new WaitForSeconds(1f);
			GameObject.Find ("feeder").GetComponent<iTween>().enabled = true;
		}
		else if(isAlreadyEntered)
		{
			// Second press: stops the lips animation, sets the "mouth" sprite, hides the feeder,
			// the liquids and the cap, shows feeder2 pulsing, and after 2 seconds sets isFeeded
			// for Update.
			GameObject.Find("feeder").GetComponent<iTween>().enabled = false;
			GameObject.Find ("lips").GetComponent<tk2dSpriteAnimator>().Stop();
			GameObject.Find ("lips").GetComponent<tk2dSprite>().SetSprite("mouth");
			GameObject.Find ("feeder").renderer.enabled = false;
			GameObject.Find ("water").renderer.enabled = false;
			GameObject.Find ("waterAndmilk").renderer.enabled = false;
			GameObject.Find ("cap").renderer.enabled = false;
			GameObject.Find ("popupSound").GetComponent<AudioSource>().Play();
			GameObject.Find ("feeder2").renderer.enabled = true;
			iTween.PunchScale(GameObject.Find("feeder2"), iTween.Hash("x",0.1, "y", 0.1, "time",1, "easetype", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.loop));
			yield return new WaitForSeconds(2f);
			isFeeded = true;
		}

	}
	/// <summary>
	/// Milk step: shows the powder pouring for 2 seconds, swaps milk to "milk_black", then after
	/// one more second enables and pulses the feeder button.
	/// </summary>
	IEnumerator MilkPressed()
	{
		GameObject.Find("milk").GetComponent<tk2dButton>().enabled = false;
		Destroy(GameObject.Find("milk").GetComponent<iTween>());		
		GameObject.Find ("milk2").renderer.enabled = true;
		GameObject.Find ("milk").renderer.enabled = false;
		GameObject.Find("powder").GetComponent<tk2dSpriteAnimator>().Play();
		GameObject.Find("waterAndmilk").GetComponent<tk2dSpriteAnimator>().Play();
		GameObject.Find("waterAndmilk").renderer.enabled = true;
		yield return new WaitForSeconds(2f);
		GameObject.Find("powder").GetComponent<tk2dSpriteAnimator>().Stop();
		GameObject.Find ("milk2").renderer.enabled = false;
		GameObject.Find ("powder").renderer.enabled = false;
		GameObject.Find("milk").GetComponent<tk2dSprite>().Collection = GameObject.Find("dummy").GetComponent<tk2dSprite>().Collection;
		GameObject.Find("milk").GetComponent<tk2dSprite>().SetSprite("milk_black");
		GameObject.Find ("milk").renderer.enabled = true;
		yield return new WaitForSeconds(1f);
		GameObject.Find("feeder").GetComponent<tk2dButton>().enabled = true;
		iTween.PunchScale(GameObject.Find("feeder"), iTween.Hash("x",0.1, "y", 0.1, "time",1, "easetype", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.loop));
	}
	void BackButtonPressed()
	{
		Application.LoadLevel(3);
	}

	/// <summary>
	/// Loads level 5 after one second only while the mini game is unfinished; otherwise the press
	/// does nothing.
	/// </summary>
	IEnumerator BottlePressed()
	{
		if(!GameManager.Instance.isMiniGameFinished)
		{
			yield return new WaitForSeconds(1f);
			Application.LoadLevel(5);
		}

	}
	/// <summary>
	/// First press shows the puff after one second; a later press disables the button, stops its
	/// pulse and starts the bottle animator.
	/// </summary>
	IEnumerator Bottle2Pressed()
	{
		if(!isPuffAppeared)
		{
			isPuffAppeared = true;
			yield return new WaitForSeconds(1f);		
			GameObject.Find("puff").renderer.enabled = true;		
		}
		else if(isPuffAppeared)
		{
			GameObject.Find("portionBottle2").GetComponent<tk2dButton>().enabled = false;
			Destroy(GameObject.Find("portionBottle2").GetComponent<iTween>());
			GameObject.Find("portionBottle2").GetComponent<Animator>().enabled = true;
		}
	}
}
