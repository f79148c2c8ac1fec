using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Starts each test afresh: no objects, no saved data, no listeners left from another test.
/// </summary>
public static class TestScene
{
    public static void Reset()
    {
        Object.DestroyAll();
        PlayerPrefs.DeleteAll();
        var events = (System.Collections.IDictionary)typeof(EventManager).GetField("events", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        events.Clear();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Input.touches = new Touch[0];
    }

    public static ChallengeUIManager Open()
    {
        Reset();
        ChallengeUIManager ui = ChallengeScene.Build();
        MonoBehaviour.RunSeconds(1.2f);
        return ui;
    }
}
