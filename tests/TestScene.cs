using System;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Starts each test afresh: no objects, no saved data, no listeners left from another test.
/// </summary>
public static class TestScene
{
    public static Global Global { get { return TSingleton<Global>.Singleton; } }

    public static void Reset()
    {
        UnityEngine.Object.DestroyAll();
        PlayerPrefs.DeleteAll();
        var events = (System.Collections.IDictionary)typeof(EventManager).GetField("events", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        events.Clear();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        UIPanelSwitch.instan = null;
    }

    /// <summary>
    /// The challenge scene, past its loading pause. Keeps the saved data unless fresh.
    /// </summary>
    public static ChallengeUIManager Open(bool fresh = true)
    {
        if (fresh)
        {
            Reset();
        }
        else
        {
            UnityEngine.Object.DestroyAll();
        }
        ChallengeUIManager ui = ChallengeScene.Build();
        MonoBehaviour.RunSeconds(1.1f);
        return ui;
    }

    public static void Start()
    {
        Reset();
        new GameObject("ClientApp").AddComponent<ClientApp>();
    }

    /// <summary>
    /// What the code logs (this host's screen) while it runs.
    /// </summary>
    public static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter text = new StringWriter();
        Console.SetOut(text);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return text.ToString();
    }

    public static T Child<T>(Transform parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }
}
