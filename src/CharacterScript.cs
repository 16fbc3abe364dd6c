/*
 * Skins the character scene at start from GameManager.Instance.selected. A value of 0 applies the
 * boy sprites and 1 applies the girl sprites; any other value leaves the scene's own sprites. The
 * scene must contain objects named bg, body, lips, leftEye, rightEye and shirt, because each is
 * found by name.
 */
using UnityEngine;

public class CharacterScript : MonoBehaviour {
	// Use this for initialization
	void Start ()
	{
		if(GameManager.Instance.selected == 0)
		{
			// Sprite names must match entries in the tk2d sprite collection attached to each
			// object.
			GameObject.Find("bg").GetComponent<tk2dSprite>().SetSprite("baby boy_bg");
			GameObject.Find("body").GetComponent<tk2dSprite>().SetSprite("boy");
			
			GameObject.Find("lips").GetComponent<tk2dSprite>().SetSprite("baby boy_lip 1");
			GameObject.Find("leftEye").GetComponent<tk2dSprite>().SetSprite("baby boy_left eye_1");
			GameObject.Find("rightEye").GetComponent<tk2dSprite>().SetSprite("baby boy_right_ eye_1");
			
			GameObject.Find("shirt").GetComponent<tk2dSprite>().SetSprite("baby boy_shirt");
			
			GameObject.Find("lips").GetComponent<tk2dSpriteAnimator>().GetClipByName("boy lips");
			GameObject.Find("leftEye").GetComponent<tk2dSpriteAnimator>().GetClipByName("boy left eye");
			GameObject.Find("rightEye").GetComponent<tk2dSpriteAnimator>().GetClipByName("boy right eye");
		}
		
		// This is a separate check rather than an else, but the two values cannot both match.
		if(GameManager.Instance.selected == 1)
		{
			GameObject.Find("bg").GetComponent<tk2dSprite>().SetSprite("baby girl_bg");
			GameObject.Find("body").GetComponent<tk2dSprite>().SetSprite("baby girl");
			
			GameObject.Find("lips").GetComponent<tk2dSprite>().SetSprite("baby girl_lips_1");
			GameObject.Find("leftEye").GetComponent<tk2dSprite>().SetSprite("baby girl_left_eye 1");
			GameObject.Find("rightEye").GetComponent<tk2dSprite>().SetSprite("baby girl_right_eye 1");
			
			GameObject.Find("shirt").GetComponent<tk2dSprite>().SetSprite("baby girl_cloth");
			
			GameObject.Find("lips").GetComponent<tk2dSpriteAnimator>().GetClipByName("girl lips");
			GameObject.Find("leftEye").GetComponent<tk2dSpriteAnimator>().GetClipByName("girl left eye");
			GameObject.Find("rightEye").GetComponent<tk2dSpriteAnimator>().GetClipByName("girl right eye");
			
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
