// Stand-in for the GoogleAnalyticsV3 plug-in, which can't be had here: a component with the calls
// that Analytics makes, each printed as one line instead of being sent.
using System;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public void StartSession() { Console.WriteLine("[analytics] session start"); }

    public void StopSession() { Console.WriteLine("[analytics] session stop"); }

    public void DispatchHits() { Console.WriteLine("[analytics] dispatch hits"); }

    public void LogScreen(string title) { Console.WriteLine("[analytics] screen " + title); }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Console.WriteLine("[analytics] event " + eventCategory + " " + eventAction + " " + eventLabel + " " + value);
    }
}
