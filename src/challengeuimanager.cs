/*
 * Coordinates the challenge screens. In Awake it hands itself to each panel, fits the camera to
 * the screen aspect and builds one reusable fade tween. While enabled it turns EventManager events
 * into panel switches: weapon prepare to game, game to a one-time continue offer or to home, and
 * continue back to game or to home. Finishing a run stores the high score, shows an interstitial
 * and notifies the home panel. PanelSwitch fades out, swaps the panels and fades back in, with
 * input blocked until the swap.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class ChallengeUIManager : MonoBehaviour
{
    public ChallengeUIGame uiGame;
    public ChallengeUIHome uiHome;
    public ChallengeUIContinue uiContinue;
    public ChallengeUIResult uiResult;
    public ChallengeWeaponPrepare uiWeapon;
    public ChallengeUIPrize uiPrize;
    public UIGoldPanel goldPanel;
    public Image fadeImage;
    public EventSystem eventSystem;

    [HideInInspector]
    public DG.Tweening.Tween fadeTween;

    public ChallengeToptenManager toptenManager;

    private bool isContinueShowed = false;

    void Awake()
    {
        InitOthers();
    }

    void InitOthers()
    {
        // Scales the view height with aspect relative to 16:9: 1080×1920 keeps 9.6, and 1080×2340
        // gives 9.6 * (2.1667 / 1.7778) ≈ 11.7.
        Camera.main.orthographicSize = 9.6f * (((float)Screen.height) / Screen.width / (16f / 9f));
        // The tween is paused and kept alive so PanelSwitch can replay it forward and backward on
        // every switch.
        fadeTween = fadeImage.DOFade(1, 0.5f).SetEase(Ease.OutCirc);
        fadeTween.Pause();
        fadeTween.SetAutoKill(false);
        // These references are set in Awake, before the panels' OnEnable code uses uiManager.
        uiResult.uiManager = this;
        uiWeapon.uiManager = this;
        uiHome.uiManager = this;
        uiPrize.uiManager = this;
        uiGame.uiManager = this;
    }

    private void OnEnable()
    {
        // Registration is paired with removal in OnDisable, so handlers only run while this object
        // is enabled.
        EventManager.StartListening(EVENT_TYPE.OnChallengeBackStartGame, OnChallengeBackStartGame);
        EventManager.StartListening(EVENT_TYPE.OnChallengeBackToMenu, OnChallengeBackToMenu);
        EventManager.StartListening(EVENT_TYPE.OnGameFailed, OnGameFailed);
        EventManager.StartListening(EVENT_TYPE.OnGameContinue, OnGameContinue);
        EventManager.StartListening(EVENT_TYPE.OnGameGiveUp, OnGameGiveUp);
        uiHome.ShowTimer();
    }

    private void OnDisable()
    {
        EventManager.StopListening(EVENT_TYPE.OnChallengeBackStartGame, OnChallengeBackStartGame);
        EventManager.StopListening(EVENT_TYPE.OnChallengeBackToMenu, OnChallengeBackToMenu);
        EventManager.StopListening(EVENT_TYPE.OnGameFailed, OnGameFailed);
        EventManager.StopListening(EVENT_TYPE.OnGameContinue, OnGameContinue);
        EventManager.StopListening(EVENT_TYPE.OnGameGiveUp, OnGameGiveUp);
    }

    void OnChallengeBackStartGame(object pram)
    {
        goldPanel.gameObject.SetActive(false);
        // Reset at each start so every run gets at most one continue offer.
        isContinueShowed = false;
        PanelSwitch(uiWeapon.gameObject, uiGame.gameObject);
        // Delays OnGameStart by 0.5 s, the length of the fade, so the game starts once the switch
        // is under way.
        DOVirtual.DelayedCall(0.5f, () => { EventManager.TriggerEvent(EVENT_TYPE.OnGameStart); });

    }

    void OnChallengeBackToMenu(object pram)
    {
    }

    void OnGameFailed(object pram)
    {
        // The continue offer needs a score above 70% of the saved high score; a high score of 200
        // needs more than 140.
        if (!isContinueShowed && TSingleton<Global>.Singleton.gameManager.GetScore() > (TSingleton<Global>.Singleton.saveManager.playerData.challenge_highscore.GetValue() * 0.7f))
        {
            isContinueShowed = true;
            PanelSwitch(uiGame.gameObject, uiContinue.gameObject);
        }
        else
        {
            OnGameFinish();
            PanelSwitch(uiGame.gameObject, uiHome.gameObject);

        }
    }

    void OnGameContinue(object pram)
    {
        PanelSwitch(uiContinue.gameObject, uiGame.gameObject);
    }

    void OnGameGiveUp(object pram)
    {
        OnGameFinish();
        PanelSwitch(uiContinue.gameObject, uiHome.gameObject);
    }

    void OnGameFinish()
    {
        // SetMax is used here, so a weaker run does not lower the saved high score.
        TSingleton<Global>.Singleton.saveManager.playerData.challenge_highscore.SetMax(TSingleton<Global>.Singleton.gameManager.GetScore());
        TSingleton<Global>.Singleton.saveManager.playerData.challenge_weapon_clear = 1;
        TSingleton<Global>.Singleton.saveManager.SaveData();

        TSingleton<Global>.Singleton.adManager.ShowInterstitialAd("ins10", false);
        uiHome.OnDefeat();
    }

    public void PanelSwitch(GameObject from, GameObject to)
    {
        // Input stays off during the fade-out, so no clicks land on panels that are about to
        // change.
        eventSystem.gameObject.SetActive(false);
        fadeTween.PlayForward();
        // The callback is set again on every call, so only this switch's from and to are applied;
        // either may be null.
        fadeTween.OnComplete(() =>
        {
            eventSystem.gameObject.SetActive(true);

            if (from != null)
            {
                from.SetActive(false);
            }
            if (to != null)
            {
                to.SetActive(true);
            }
            fadeTween.PlayBackwards();
        });
        
    }
}
