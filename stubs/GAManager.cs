// Stand-in for the game's analytics service, which cannot be had here: it sends nothing and only
// records the design events that the game logged.
using System.Collections.Generic;
using UnityEngine;

public class GAManager : MonoBehaviour
{
    public List<string> designEvents = new List<string>();

    public void LogDesignEvent(string eventName)
    {
        designEvents.Add(eventName);
    }
}
