// Stand-in for GameAnalytics (an analytics service): design events are recorded in GA.Events and
// printed; nothing is sent anywhere.
using System.Collections.Generic;
using UnityEngine;

public class GA
{
	// One recorded design event.
	public class Event
	{
		public string name;
		public float? value;

		public override string ToString()
		{
			return value.HasValue ? name + " = " + value.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) : name;
		}
	}

	public class GA_Design
	{
		public void NewEvent(string eventName)
		{
			NewEvent(eventName, null);
		}

		public void NewEvent(string eventName, float? eventValue)
		{
			Event e = new Event();
			e.name = eventName;
			e.value = eventValue;
			Events.Add(e);
			Debug.Log("GA event: " + e);
		}
	}

	public class GA_API
	{
		public readonly GA_Design Design = new GA_Design();
	}

	public static readonly GA_API API = new GA_API();

	// Every event so far, oldest first.
	public static readonly List<Event> Events = new List<Event>();

	internal static void Reset()
	{
		Events.Clear();
	}
}
