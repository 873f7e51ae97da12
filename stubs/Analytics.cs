// Stand-in for the Unity analytics service: it records each event and logs it; nothing is sent.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static readonly List<string> events = new List<string>();

        public static void CustomEvent(string customEventName)
        {
            events.Add(customEventName);
            Debug.Log("Analytics event: " + customEventName);
        }
    }
}
