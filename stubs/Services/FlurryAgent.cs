// Stand-in for FlurryAgent (Flurry analytics Android plugin, not rebuilt): prints each session and event and keeps the events logged.
using System;
using System.Collections.Generic;

public class FlurryAgent
{
	public static FlurryAgent Instance { get; } = new FlurryAgent();

	public List<string> Events { get; } = new List<string>();

	public void onStartSession(string apiKey)
	{
		Console.WriteLine("FlurryAgent: start session");
	}

	public void onEndSession()
	{
		Console.WriteLine("FlurryAgent: end session");
	}

	public void logEvent(string eventName)
	{
		Events.Add(eventName);
		Console.WriteLine("FlurryAgent: event " + eventName);
	}
}
