// Plain stand-in for Google Analytics (GoogleAnalyticsV3): the tracker logs what it receives.
using UnityEngine;

public static class Fields
{
	public const string SCREEN_NAME = "screen name";
}

public class EventHitBuilder
{
	string category;
	string action;

	public EventHitBuilder SetEventCategory(string eventCategory)
	{
		category = eventCategory;
		return this;
	}

	public EventHitBuilder SetEventAction(string eventAction)
	{
		action = eventAction;
		return this;
	}

	public override string ToString()
	{
		return "category " + category + ", action " + action;
	}
}

/// <summary>
/// Every method here only logs, where the real GoogleAnalyticsV3 sends hits to Google Analytics.
/// </summary>
public class GoogleAnalyticsV3
{
	public void StartSession()
	{
		Debug.Log("analytics tracker: session starts");
	}

	public void Dispose()
	{
		Debug.Log("analytics tracker: disposed");
	}

	public void LogScreen(string title)
	{
		Debug.Log("analytics tracker: screen " + title);
	}

	public void SetOnTracker(string field, object value)
	{
		Debug.Log("analytics tracker: " + field + " set to " + value);
	}

	public void LogEvent(EventHitBuilder builder)
	{
		Debug.Log("analytics tracker: event " + builder);
	}
}
