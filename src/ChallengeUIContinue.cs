/*
 * Rewarded-ad results become OnGameContinue only while this panel is enabled. The continue button
 * asks for an ad only when one is available, and give up raises OnGameGiveUp.
 */
using UnityEngine;

/// <summary>
/// Offers one continue after a rewarded ad, or giving up.
/// </summary>
public class ChallengeUIContinue : MonoBehaviour
{
    void OnEnable()
    {
        EventManager.StartListening(EVENT_TYPE.OnRewardAdFinish, OnRewardAdFinish);
    }

    /// <summary>
    /// Without this, an ad finished while the panel is hidden would still raise OnGameContinue.
    /// </summary>
    void OnDisable()
    {
        EventManager.StopListening(EVENT_TYPE.OnRewardAdFinish, OnRewardAdFinish);
    }

    public void OnClickContinue()
    {
        // With no ad available, the click does nothing.
        if (TSingleton<Global>.Singleton.adManager.CheckAdAvailable())
        {
            TSingleton<Global>.Singleton.adManager.ShowRewardedAd("challenge_continue");
        }
    }

    public void OnClickGiveUp()
    {
        EventManager.TriggerEvent(EVENT_TYPE.OnGameGiveUp);
    }

    void OnRewardAdFinish(object pram)
    {
        EventManager.TriggerEvent(EVENT_TYPE.OnGameContinue);
    }
}
