// Stand-in for AppsFlyer (an analytics service): prints each event with its values.
using System.Collections.Generic;
using UnityEngine;

public static class AppsFlyer
{
	public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
	{
		string values = "";
		if (eventValues != null)
			foreach (KeyValuePair<string, string> pair in eventValues)
				values += " " + pair.Key + "=" + pair.Value;
		Debug.Log("AppsFlyer: " + eventName + values);
	}
}
