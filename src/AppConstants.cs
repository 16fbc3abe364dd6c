/*
 * String constants shared across scenes: three PlayerPrefsX key names and the caption posted
 * alongside the Facebook screenshot.
 */
using UnityEngine;

public class AppConstants : MonoBehaviour
{
	public const string IS_ALREADY_ENTERED = "isAlreadyEntered";
	public const string FACEBOOK_TEXT = " Aww the babies are sick... Be a little doctor and help the baby feel better. Download Newborn Baby Super Clinic, and run your own baby clinic\nhttps://play.google.com/store/apps/details?id=com.example.nweborn.super.clinic";
	public const string BOY_LOCKED = "BOY_LOCKED";
	public const string REMOVEADS_LOCKED = "REMOVEADS_LOCKED";
}
