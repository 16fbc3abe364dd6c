/*
 * Runs one care scene as a fixed chain of timed steps. Start hides every tool button, tick,
 * overlay and animation, and resets the shared GameManager counters. Each coroutine step animates
 * its tool, plays a sound, shows a tick over the dark overlay, slides the checklist in and out,
 * then enables the next tool's button: mask, scope, bp, diaper, bottle, then tissueBox. Update
 * polls the flags those steps set, plus collider overlaps, to switch the visible tools, show the
 * drop, fade the nose and finally load scene 4 once GameManager.Instance.count passes 5.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Each private flag below is set to true once, outside Start, and never cleared in this script, so
/// every block in Update that a flag guards keeps acting on each later frame.
/// </summary>
public class screen1Script : MonoBehaviour {

    /// <summary>
    /// Keeps the particle Play call to a single time, although the block around it runs on every
    /// frame after count reaches 0.3.
    /// </summary>
    private bool isParticlesPlayed;
    /// <summary>
    /// Makes the tool swap in Update run only on the first frame after the diaper step sets
    /// isDiaperPressed.
    /// </summary>
    private bool isInSecondPhase;
    private bool isDiaperPressed;
    /// <summary>
    /// Once DiaperPressed sets this, Update stops showing and hiding the drop, so the drop keeps
    /// whatever state it had on the last frame.
    /// </summary>
    private bool isLipsAndBottleCollided;
    /// <summary>
    /// Set when the nose sprite's alpha drops to 0.1 or below. From then on, Update runs its
    /// finishing block every frame.
    /// </summary>
    private bool isNoseRemoved;

    /// <summary>
    /// Passed by ref to GameManager.Fade on every frame the tissue touches the nose. Start sets it
    /// back to 1.
    /// </summary>
    private float alpha;
    /// <summary>
    /// Start passes these names to DisableRenderer. The ticks and the black overlay are later
    /// switched back on one at a time by the step coroutines.
    /// </summary>
    private string[] rendererArray = new string[]{"heart","drop","bottle","pointer","tissueBox","tissue","maskTick","bottleTick",
        "bpTick","tissueTick","diaperTick","scopeTick","black"};
    /// <summary>
    /// The mask is not in this list, so Start leaves its button as the scene set it. Each of these
    /// five buttons is enabled only by the step before it.
    /// </summary>
    private string[] buttonArray = new string[]{"scope","bp","diaper","bottle","tissueBox"};
    private string[] tk2dAnimatorArray = new string[]{"bar","tube","maskTick","bottleTick","bpTick","tissueTick","diaperTick","scopeTick"};

  

    /// <summary>
    /// Start works through GameObject.Find, so every name used here must exist in the scene, or the
    /// call that follows fails on a null object.
    /// </summary>
    void Start () {
       
        //ANALYTICS CODE TO LOG SCREEN
        if(PlayerPrefsX.GetBool("REMOVEADS_LOCKED"))
            GSSdk.Instance.ShowSequence(2);
        else if(GSSdk.Instance.admobBanner)
            GSSdk.Instance.HideBanner();
        GSSdk.Instance.LogScreen("on selection scene");
        // GameManager.Instance.selected picks the draw order of newDiaper: 0 gives order 5 and 1
        // gives order 3. Any other value leaves the order the scene already had.
        if(GameManager.Instance.selected == 0)
            GameObject.Find("newDiaper").renderer.sortingOrder = 5;
        else if(GameManager.Instance.selected == 1)
        {
            Debug.Log ("inside order 3");
            GameObject.Find("newDiaper").renderer.sortingOrder = 3;
        }
        isParticlesPlayed = false;
        GameManager.Instance.isWaitCalled = false;
        // Update compares count with 0.3 and 5, so it starts from zero here. isWaitCalled is
        // cleared in the same place.
        GameManager.Instance.count = 0f;
        alpha = 1f;
        isInSecondPhase = false;
        isLipsAndBottleCollided = false;
        isDiaperPressed = false;
        isNoseRemoved = false;
        // Both punch tweens loop for as long as their objects stay alive. Update later hides the
        // pointer but does not stop its tween.
        iTween.PunchScale(GameObject.Find("pointer"),iTween.Hash("x",0.1,"y",0.1,"time",1, "easetype",iTween.EaseType.linear, "loopType",iTween.LoopType.loop));
        iTween.PunchScale(GameObject.Find("heart"),iTween.Hash("x",0.1,"y",0.1,"time",1, "easetype",iTween.EaseType.linear, "loopType",iTween.LoopType.loop));

        for(int i=0;i<buttonArray.Length;i++)
            GameManager.Instance.DisableButton(buttonArray[i]);
        for(int i=0;i<rendererArray.Length;i++)
            GameManager.Instance.DisableRenderer(rendererArray[i]);
        for(int i=0;i<tk2dAnimatorArray.Length;i++)
            GameManager.Instance.DisableTk2dAnimator(tk2dAnimatorArray[i]);

        // The bottle's Animator stays off until BottlePressed turns it on.
        GameObject.Find("bottle").GetComponent<Animator>().enabled = false;
        GameObject.Find("particles").renderer.sortingOrder = 20;
        // The particles are moved above the other sprites (order 20) and stopped, so they appear
        // only once the nose is removed.
        GameObject.Find("particles").GetComponent<ParticleSystem>().Stop();

    }

    /// <summary>
    /// Update reads the tissue, nose and bottle colliders every frame by name, and it also reads
    /// the nose sprite's color.
    /// </summary>
    void Update () {

        // The rub sound is stopped on every frame that the tissue does not rub the nose and
        // started below when it does, so it is heard only during contact.
        if(isNoseRemoved || !GameObject.Find("tissue").collider.bounds.Intersects(GameObject.Find ("noseCollider").collider.bounds))
            GameObject.Find("rubSound").GetComponent<AudioSource> ().Stop();
       
        // Becomes true once DiaperPressed has run. It hides the first four tools and shows the
        // bottle and the tissue box.
        if(!isInSecondPhase && isDiaperPressed)
        {
            isInSecondPhase = true;
            GameObject.Find("scope").renderer.enabled = false;
            GameObject.Find("bp").renderer.enabled = false;
            GameObject.Find("mask").renderer.enabled = false;
            GameObject.Find("diaper").renderer.enabled = false;
            GameObject.Find("bottle").renderer.enabled = true;
            GameObject.Find("tissueBox").renderer.enabled = true;
        }

        if(!isLipsAndBottleCollided)
        {
            // The drop is shown only while the bottle and lips colliders overlap, and it is hidden
            // again on the first frame they no longer do.
            if(GameObject.Find("bottleCollider").collider.bounds.Intersects(GameObject.Find ("lipsCollider").collider.bounds))
            {
                GameObject.Find("drop").renderer.enabled = true;
            }
            if(!GameObject.Find("bottleCollider").collider.bounds.Intersects(GameObject.Find ("lipsCollider").collider.bounds))
            {
                GameObject.Find("drop").renderer.enabled = false;
            }
        }
        if(!isNoseRemoved)
        {
            // While the tissue overlaps the nose, the rub sound is started if it is not already
            // playing, and the nose fades a little more through GameManager.Fade.
            if(GameObject.Find("tissue").collider.bounds.Intersects(GameObject.Find ("noseCollider").collider.bounds))
            {
                if(!GameObject.Find ("rubSound").GetComponent<AudioSource>().isPlaying)
                    GameObject.Find ("rubSound").GetComponent<AudioSource>().Play();
                GameManager.Instance.Fade("nose",ref alpha);   
            }
        }
        // This check reads the sprite's color and not the alpha field, so whatever Fade writes to
        // the sprite decides when the nose counts as removed.
        if(GameObject.Find("nose").GetComponent<tk2dSprite>().color.a <= 0.1)
        {
            isNoseRemoved = true;
        }
        // Runs every frame after removal. It snaps the tissue to a fixed spot, removes its Drag
        // component so it can no longer be moved, and shows the overlay and the tissue tick.
        if(isNoseRemoved)
        {
            GameObject.Find("pointer").renderer.enabled = false;
            GameObject.Find("tissue").transform.position = new Vector2(2.309216f,-1.647617f);
            Destroy(GameObject.Find("tissue").GetComponent<Drag>());
            GameObject.Find("black").renderer.enabled = true;
            GameObject.Find("tissueTick").renderer.enabled = true;
            GameObject.Find("tissueTick").GetComponent<tk2dSpriteAnimator>().enabled = true;
            // GameManager.Wait is called each frame here. The thresholds below depend on it
            // advancing count.
            GameManager.Instance.Wait();
            // From count 0.3 on, the checklist tween toward x 0 is restarted every frame. Only the
            // particles are guarded against repeats.
            if(GameManager.Instance.count >= 0.3)
            {
                Debug.Log("inside 300");
                iTween.MoveTo(GameObject.Find("checklist"), iTween.Hash("x",0,
                                                                        "easeType",iTween.EaseType.easeInSine,
                                                                        "time",1.5f,
                                                                        "oncomplete", string.Empty,
                                                                        "oncompletetarget", gameObject));
                if (!isParticlesPlayed) {
                    isParticlesPlayed = true;
                    GameObject.Find("particles").GetComponent<ParticleSystem>().Play();
                }
            }
            // At count 5, scene index 4 is loaded and isWaitCalled is set.
            if(GameManager.Instance.count >= 5f)
            {
                    Application.LoadLevel(4);
                GameManager.Instance.isWaitCalled = true;
            }
        }
    }

    /// <summary>
    /// Timeline from the start of the step: at 0 s the long mask slides in and the mask button goes
    /// dark and disabled; at 1.7 s the oxygen sound plays for 5 s; at 6.7 s the tick appears; at
    /// 8.7 s the overlay, tick animation and checklist come in and the long mask slides out; at
    /// 11.7 s the scope button is enabled.
    /// </summary>
    IEnumerator MaskPressed()
    {
        iTween.MoveTo(GameObject.Find("longMask"), iTween.Hash("x",2,
            "easeType",iTween.EaseType.easeInSine,
            "time",1.5f,
            "oncomplete",string.Empty,
            "oncompletetarget",gameObject));
        GameObject.Find("mask").transform.position = new Vector2(-2.7f,-3.6f);
        // The dummy object's sprite collection is borrowed so that "mask_black" can be set. That
        // sprite name must exist in the collection.
        GameObject.Find("mask").GetComponent<tk2dSprite>().Collection = GameObject.Find("dummy").GetComponent<tk2dSprite>().Collection;
        GameObject.Find("mask").GetComponent<tk2dSprite>().SetSprite("mask_black");
        GameObject.Find("mask").GetComponent<tk2dButton>().enabled = false;
        yield return new WaitForSeconds(1.7f);
        GameObject.Find("oxygenSound").GetComponent<AudioSource> ().Play();
        yield return new WaitForSeconds(5f);
        GameObject.Find("oxygenSound").GetComponent<AudioSource> ().Stop();

        GameObject.Find("maskTick").renderer.enabled = true;
        yield return new WaitForSeconds(2f);
        GameObject.Find("black").renderer.enabled = true;
        GameObject.Find("maskTick").GetComponent<tk2dSpriteAnimator>().enabled = true;
        iTween.MoveTo(GameObject.Find("checklist"), iTween.Hash("x",0,
            "easeType",iTween.EaseType.easeInSine,
            "time",1.5f,
            "oncomplete",string.Empty,
            "oncompletetarget",gameObject));
        iTween.MoveTo(GameObject.Find("longMask"), iTween.Hash("x",6,
                                                       "easeType",iTween.EaseType.easeInSine,
                                                       "time",1.5f,
                                                       "oncomplete",string.Empty,
                                                       "oncompletetarget",gameObject));
        yield return new WaitForSeconds(3f);
        GameObject.Find("scope").GetComponent<tk2dButton>().enabled = true;
        GameObject.Find("black").renderer.enabled = false;
        iTween.MoveTo(GameObject.Find("checklist"), iTween.Hash("x",10,
            "easeType",iTween.EaseType.easeInSine,
            "time",1.5f,
            "oncomplete",string.Empty,
            "oncompletetarget",gameObject));
    }
    /// <summary>
    /// Timeline: at 0 s the wire drops and the scope goes dark and disabled; at 1 s the heart
    /// shows; at 1.7 s the heartbeat sound starts; at 6.7 s the tick appears; at 8.7 s the overlay
    /// and checklist come in while the heart, the sound and the wire leave; at 11.7 s the bp button
    /// is enabled.
    /// </summary>
    IEnumerator ScopePressed()
    {
        iTween.MoveTo(GameObject.Find("wire"), iTween.Hash("y",-4,
            "easeType",iTween.EaseType.easeInSine,
            "time",1.5f,
            "oncomplete",string.Empty,
            "oncompletetarget",gameObject));
        GameObject.Find("scope").GetComponent<tk2dSprite>().Collection = GameObject.Find("dummy").GetComponent<tk2dSprite>().Collection;
        GameObject.Find("scope").GetComponent<tk2dSprite>().SetSprite("Stethoscope_black");
        GameObject.Find("scope").GetComponent<tk2dButton>().enabled = false;
        yield return new WaitForSeconds(1f);
        GameObject.Find("heart").renderer.enabled = true;
        yield return new WaitForSeconds(0.7f);
        GameObject.Find("heartBeatSound").GetComponent<AudioSource> ().Play();
        yield return new WaitForSeconds(5f);
        GameObject.Find("scopeTick").renderer.enabled = true;
        yield return new WaitForSeconds(2f);
        GameObject.Find("black").renderer.enabled = true;
        GameObject.Find("scopeTick").GetComponent<tk2dSpriteAnimator>().enabled = true;
        iTween.MoveTo(GameObject.Find("checklist"), iTween.Hash("x",0,
            "easeType",iTween.EaseType.easeInSine,
            "time",1.5f,
            "oncomplete",string.Empty,
            "oncompletetarget",gameObject));
        GameObject.Find("heartBeatSound").GetComponent<AudioSource>().Stop();
        GameObject.Find("heart").renderer.enabled = false;
        iTween.MoveTo(GameObject.Find("wire"), iTween.Hash("y",-16,
                                                               "easeType",iTween.EaseType.easeInSine,
                                                               "time",1.5f,
                                                               "oncomplete",string.Empty,
                                                               "oncompletetarget",gameObject));
        yield return new WaitForSeconds(3f);
        GameObject.Find("bp").GetComponent<tk2dButton>().enabled = true;
        GameObject.Find("black").renderer.enabled = false;
        iTween.MoveTo(GameObject.Find("checklist"), iTween.Hash("x",10,
            "easeType",iTween.EaseType.easeInSine,
            "time",1.5f,
            "oncomplete",string.Empty,
            "oncompletetarget",gameObject));
    }
    /// <summary>
    /// Timeline: at 0 s the machine slides in; at 1 s the sound and the bar and tube animations
    /// start; at 4.5 s the sound stops and the tick appears; at 6.5 s the overlay and checklist
    /// come in and the machine leaves; at 8.5 s the diaper button is enabled.
    /// </summary>
    IEnumerator BpPressed()
    {
        iTween.MoveTo(GameObject.Find("machine"), iTween.Hash("x",-0.5,
            "easeType",iTween.EaseType.easeInSine,
            "time",1.5f,
            "oncomplete",string.Empty,
            "oncompletetarget",gameObject));
        GameObject.Find("bp").GetComponent<tk2dSprite>().Collection = GameObject.Find("dummy").GetComponent<tk2dSprite>().Collection;
        GameObject.Find("bp").GetComponent<tk2dSprite>().SetSprite("bp_black");
        GameObject.Find("bp").GetComponent<tk2dButton>().enabled = false;
        // Besides disabling the button, the bp's BoxCollider is destroyed, which removes this
        // object's box collider for the rest of the scene.
        Destroy(GameObject.Find("bp").GetComponent<BoxCollider>());
        yield return new WaitForSeconds(1f);
        GameObject.Find("scopeSound").GetComponent<AudioSource> ().Play();
        GameObject.Find("bar").GetComponent<tk2dSpriteAnimator>().enabled = true;
        GameObject.Find("tube").GetComponent<tk2dSpriteAnimator>().enabled = true;
        yield return new WaitForSeconds(3.5f);
        GameObject.Find("scopeSound").GetComponent<AudioSource> ().Stop();
        GameObject.Find("bpTick").renderer.enabled = true;
        yield return new WaitForSeconds(2f);
        GameObject.Find("black").renderer.enabled = true;
        GameObject.Find("bpTick").GetComponent<tk2dSpriteAnimator>().enabled = true;
        iTween.MoveTo(GameObject.Find("checklist"), iTween.Hash("x",0,
            "easeType",iTween.EaseType.easeInSine,
            "time",1.5f,
            "oncomplete",string.Empty,
            "oncompletetarget",gameObject));
        GameObject.Find("bar").GetComponent<tk2dSpriteAnimator>().enabled = false;
        GameObject.Find("tube").GetComponent<tk2dSpriteAnimator>().enabled = false;
        GameObject.Find("heart").renderer.enabled = false;
        iTween.MoveTo(GameObject.Find("machine"), iTween.Hash("x",-16,
                                                               "easeType",iTween.EaseType.easeInSine,
                                                               "time",1.5f,
                                                               "oncomplete",string.Empty,
                                                               "oncompletetarget",gameObject));
        yield return new WaitForSeconds(2f);
        GameObject.Find("diaper").GetComponent<tk2dButton>().enabled = true;
        GameObject.Find("black").renderer.enabled = false;
        iTween.MoveTo(GameObject.Find("checklist"), iTween.Hash("x",10,
            "easeType",iTween.EaseType.easeInSine,
            "time",1.5f,
            "oncomplete",string.Empty,
            "oncompletetarget",gameObject));
    }
    /// <summary>
    /// Timeline: at 0 s the new diaper slides to its place; at 1.2 s the dirt is hidden; at 3.2 s
    /// the tick appears; at 5.2 s the overlay and checklist come in and the second phase is
    /// flagged; at 8.2 s the bottle button is enabled.
    /// </summary>
    IEnumerator DiaperPressed()
    {
        iTween.MoveTo(GameObject.Find("newDiaper"), iTween.Hash("y",-1.501179,
            "easeType",iTween.EaseType.easeInSine,
            "time",1.5f,
            "oncomplete",string.Empty,
            "oncompletetarget",gameObject));
        GameObject.Find("diaper").GetComponent<tk2dSprite>().Collection = GameObject.Find("dummy").GetComponent<tk2dSprite>().Collection;
        GameObject.Find("diaper").GetComponent<tk2dSprite>().SetSprite("diaper_black");
        GameObject.Find("diaper").GetComponent<tk2dButton>().enabled = false;
        yield return new WaitForSeconds(1.2f);
        GameObject.Find("dirt").renderer.enabled = false;
        yield return new WaitForSeconds(2f);
        GameObject.Find("diaperTick").renderer.enabled = true;
        yield return new WaitForSeconds(2f);
        GameObject.Find("black").renderer.enabled = true;
        GameObject.Find("diaperTick").GetComponent<tk2dSpriteAnimator>().enabled = true;
        iTween.MoveTo(GameObject.Find("checklist"), iTween.Hash("x",0,
            "easeType",iTween.EaseType.easeInSine,
            "time",1.5f,
            "oncomplete",string.Empty,
            "oncompletetarget",gameObject));
        // Update sees this on its next frame and swaps in the bottle and the tissue box. So the
        // scope, bp, mask and diaper are hidden while the checklist is still showing.
        isDiaperPressed = true;
        GameObject.Find("diaper").GetComponent<tk2dButton>().enabled = false;
        yield return new WaitForSeconds(3f);
        GameObject.Find("bottle").GetComponent<tk2dButton>().enabled = true;
        GameObject.Find("black").renderer.enabled = false;
        iTween.MoveTo(GameObject.Find("checklist"), iTween.Hash("x",10,
            "easeType",iTween.EaseType.easeInSine,
            "time",1.5f,
            "oncomplete",string.Empty,
            "oncompletetarget",gameObject));
    }
    /// <summary>
    /// Timeline: at 0 s the bottle's Animator starts and its button is disabled; at 2 s the drop
    /// sound plays for 2 s; at 4 s the bottle goes dark and its tick appears; at 6 s the overlay
    /// and checklist come in, the lips and eye animations stop and the drop state is frozen; at 9 s
    /// the bottle and tissue box buttons are enabled.
    /// </summary>
    IEnumerator BottlePressed()
    {
        GameObject.Find ("bottle").GetComponent<Animator> ().enabled = true;

        GameObject.Find ("bottle").GetComponent<tk2dButton> ().enabled = false;
        GameObject.Find ("bottle").GetComponent<tk2dButton> ().enabled = false;
        GameObject.Find ("bottle").GetComponent<tk2dButton> ().enabled = false;
        yield return new WaitForSeconds(2f);
        GameObject.Find ("dropSound").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(2f);
        GameObject.Find ("dropSound").GetComponent<AudioSource>().Stop();
        GameObject.Find("bottle").GetComponent<tk2dSprite>().Collection = GameObject.Find("dummy").GetComponent<tk2dSprite>().Collection;
        GameObject.Find("bottle").GetComponent<tk2dSprite>().SetSprite("bottle_black");
        GameObject.Find("bottleTick").renderer.enabled = true;
        yield return new WaitForSeconds(2f);
        GameObject.Find("black").renderer.enabled = true;
        GameObject.Find("bottleTick").GetComponent<tk2dSpriteAnimator>().enabled = true;
        iTween.MoveTo(GameObject.Find("checklist"), iTween.Hash("x",0,
            "easeType",iTween.EaseType.easeInSine,
            "time",1.5f,
            "oncomplete",string.Empty,
            "oncompletetarget",gameObject));
        GameManager.Instance.DisableTk2dAnimator("lips");
        GameManager.Instance.DisableTk2dAnimator("leftEye");
        GameManager.Instance.DisableTk2dAnimator("rightEye");
        // From here on, Update no longer shows or hides the drop.
        isLipsAndBottleCollided = true;
        yield return new WaitForSeconds(3f);
        GameObject.Find("bottle").GetComponent<tk2dButton>().enabled = true;
        GameObject.Find("black").renderer.enabled = false;
        iTween.MoveTo(GameObject.Find("checklist"), iTween.Hash("x",10,
            "easeType",iTween.EaseType.easeInSine,
            "time",1.5f,
            "oncomplete",string.Empty,
            "oncompletetarget",gameObject));
        GameObject.Find("tissueBox").GetComponent<tk2dButton>().enabled = true;
    }
    /// <summary>
    /// Reveals the draggable tissue and the pointer and hides the box. It destroys the box
    /// colliders of the tissue box and the diaper and disables the bottle button, so the nose rub
    /// in Update is the only task left.
    /// </summary>
    IEnumerator TissueBoxPressed()
    {
        GameObject.Find("tissue").renderer.enabled = true;
        GameObject.Find("tissueBox").renderer.enabled = false;
        GameObject.Find("pointer").renderer.enabled = true;
        GameObject.Find("tissueBox").GetComponent<tk2dButton>().enabled = false;
        Destroy(GameObject.Find("tissueBox").GetComponent<BoxCollider>());
        Destroy(GameObject.Find("diaper").GetComponent<BoxCollider>());
        GameObject.Find("bottle").GetComponent<tk2dButton>().enabled = false;
        yield return new WaitForSeconds(1f);
    }
    /// <summary>
    /// Plays the button sound, then at once loads scene index 2.
    /// </summary>
    private void BackButtonPressed()
    {
        GameObject.Find("buttonSound").GetComponent<AudioSource>().Play();
        Application.LoadLevel(2);
    }
}
