// Plain stand-in for the Facebook SDK (sign-in and the Graph API): a stand-in user signs in, and
// the API answers with a result that says what it received.
using System;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod
	{
		POST
	}
}

public class FBResult
{
	public string Error;
	public string Text;
}

public static class FB
{
	public static bool IsLoggedIn { get; private set; }

	public static void Init(Action onInitComplete, Action<bool> onHideUnity)
	{
		onInitComplete();
	}

	public static void Login(string scope, Action<FBResult> callback)
	{
		IsLoggedIn = true;
		Debug.Log("facebook: the stand-in user logs in with " + scope);
		callback(new FBResult { Text = "logged in" });
	}

	public static void API(string query, Facebook.HttpMethod method, Action<FBResult> callback, WWWForm form)
	{
		callback(new FBResult { Text = method + " " + query + " received " + string.Join("; ", form.fields) });
	}

	public static void Logout()
	{
		IsLoggedIn = false;
		Debug.Log("facebook: logged out");
	}
}
