/*
 * Static publish-subscribe hub. Each event type holds one multicast Action<object>; listeners are
 * joined and removed with delegate + and -, and TriggerEvent calls them in the order they
 * subscribed, passing one optional argument.
 */
using System;
using System.Collections.Generic;

public enum EVENT_TYPE
{
    OnFruitCut,
    OnKnifeEnd,
    OnJuiceGet,
    OnGameFinishLevel,
    OnUnlockWeapon,
    OnRewardAdFinish,
    OnChallengeBackStartGame,
    OnChallengeBackToMenu,
    OnGameFailed,
    OnGameContinue,
    OnGameGiveUp,
    OnGameStart
}

public class EventManager
{
    private static Dictionary<EVENT_TYPE, Action<object>> events = new Dictionary<EVENT_TYPE, Action<object>>();

    public static void StartListening(EVENT_TYPE type, Action<object> listener)
    {
        // For a new type, listeners is null, and null + listener is just the listener.
        events.TryGetValue(type, out Action<object> listeners);
        // Subscribing the same delegate twice adds it twice, so it runs twice per trigger.
        events[type] = listeners + listener;
    }

    public static void StopListening(EVENT_TYPE type, Action<object> listener)
    {
        if (events.TryGetValue(type, out Action<object> listeners))
        {
            // Removing the last listener leaves null in the dictionary, which TriggerEvent checks
            // for.
            events[type] = listeners - listener;
        }
    }

    public static void TriggerEvent(EVENT_TYPE type, object param = null)
    {
        if (events.TryGetValue(type, out Action<object> listeners) && listeners != null)
        {
            // If a listener throws, the ones after it do not run and the exception reaches the
            // caller.
            listeners(param);
        }
    }
}
