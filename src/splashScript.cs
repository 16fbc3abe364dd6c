/*
 * Shows a splash screen: resets GameManager's count, pulses the loading and baby sprites, then
 * calls Wait every frame and loads level 1, setting isWaitCalled, once count reaches 4.
 */
using UnityEngine;

public class splashScript : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		GameManager.Instance.count = 0;
		iTween.PunchScale(GameObject.Find("loading"), iTween.Hash("x",0.3, "y", 0.3, "time",1, "easetype", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.loop));
		iTween.PunchScale(GameObject.Find("baby"), iTween.Hash("x",0.01, "y", 0.01, "time",1, "easetype", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.loop));
	}
	
	// Update is called once per frame
	void Update () 
	{
		GameManager.Instance.Wait();
		if(GameManager.Instance.count >= 4f)
		{
			GameManager.Instance.isWaitCalled = true;
			Application.LoadLevel(1);
		}
	}
}
