/*
 * Stand-in for the analytics service: the events it is sent are recorded, with their converted
 * data, and written to the log; nothing leaves the machine.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BCS.Analytics
{
	public interface IAnalyticsEvent
	{
		Dictionary<string, object> ConvertData();
	}

	public class AnalyticsWrapper
	{
		public static AnalyticsWrapper Instance { get; } = new AnalyticsWrapper();

		public List<Dictionary<string, object>> SentEvents { get; } = new List<Dictionary<string, object>>();

		public void SendEvent(IAnalyticsEvent analyticsEvent)
		{
			Dictionary<string, object> data = analyticsEvent.ConvertData();
			SentEvents.Add(data);
			Debug.Log("Analytics event " + analyticsEvent.GetType().Name + ": " + string.Join(", ", data.Select(pair => pair.Key + "=" + pair.Value)));
		}
	}
}
