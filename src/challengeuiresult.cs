/*
 * Shows the local player's final rank once a round has ended and pays out its prize.
 * CheckLastResult calls ShowResult before it activates this panel, so the content is ready when
 * OnEnable starts the pop-in animation. The rank is kept in index between ShowResult and
 * OnClickGet, so the claim pays the same band that was displayed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChallengeUIResult : ChallengeUIBase
{
    public Text team;
    public Text no;
    public Image noImg;
    public Text name;
    public Image[] weapons;
    public Text score;
    public Text prize;
    public Sprite[] noSprites;
    public GameObject btnGet;

    public Image prizeIcon;

    public Sprite iconCoin;
    public Sprite iconDiamond;
    private FakeInt index;

    void Start()
    {
    }

    public void ShowResult() {
        name.text = TSingleton<Global>.Singleton.saveManager.playerData.playername;
        team.text = "TEAM " + uiManager.toptenManager.toptenSave.json.group.ToString();

        // A 0-based position in the sorted board: position 4 is shown as "5" and paid from band 3.
        index = new FakeInt(uiManager.toptenManager.players.IndexOf(uiManager.toptenManager.me));
        
        // diamond
        prizeIcon.sprite = ChallengeConfig.GetPrizeType(index.GetValue()) ? iconDiamond: iconCoin;
        
        // The top three get a medal sprite from noSprites[0..2] instead of a number.
        if (index.GetValue() < 3) {
            no.gameObject.SetActive(false);
            noImg.gameObject.SetActive(true);
            noImg.sprite = noSprites[index.GetValue()]; 
        } else {
            no.gameObject.SetActive(true);
            noImg.gameObject.SetActive(false);
            no.text = (index.GetValue() + 1).ToString();
        }

        // Up to five weapon slots. The count comes from the saved weapon list, and the ids come
        // from me.weapons, which CreateMe copied from that same list.
        for (int i = 0; i < 5; ++i) {
            if (i < TSingleton<Global>.Singleton.saveManager.playerData.challenge_weapons.Count) {
                weapons[i].gameObject.SetActive(true);
                weapons[i].sprite = ResourceHelper.LoadSprite(TSingleton<Global>.Singleton.configManager.weaponConfigs[uiManager.toptenManager.me.weapons[i]].image);
                weapons[i].SetNativeSize();
                weapons[i].transform.localScale = new Vector3(0.28f, 0.28f, 0.28f);
            } else {
                weapons[i].gameObject.SetActive(false);
            }
        }

        score.text = uiManager.toptenManager.me.score.GetString();

        prize.text = ChallengeConfig.GetPrize(index.GetValue()).ToString();
    }

    /// <summary>
    /// Runs after ShowResult, because CheckLastResult fills the panel before activating it.
    /// </summary>
    void OnEnable()
    {
        uiManager.goldPanel.gameObject.SetActive(true);
        ShowAnimation();
    }

    /// <summary>
    /// The prize is paid in diamonds or coins, as the icon shows. The panel closes after 1 second so
    /// the reward animation can play.
    /// </summary>
    public void OnClickGet()
    {
        
        int prize = ChallengeConfig.GetPrize(index.GetValue());
        if (ChallengeConfig.GetPrizeType(index.GetValue())) {
            TSingleton<Global>.Singleton.saveManager.ChangeDiamond(prize);
            uiManager.goldPanel.DiamondProdution(prize, this.prize.transform.position);
        } else {
            TSingleton<Global>.Singleton.saveManager.ChangeCoin(prize);
            uiManager.goldPanel.CoinProdution(prize, this.prize.transform.position);
        }
        
        // Hiding the button keeps a second tap from paying again while the panel waits to close.
        btnGet.SetActive(false);
        DOVirtual.DelayedCall(1, () =>
        {
            gameObject.SetActive(false);
            
        });
        TSingleton<Global>.Singleton.adManager.ShowInterstitialAd("ins9", true);
        Dictionary<string, object> map = new Dictionary<string, object>();
        map.Add("rank", index.GetValue() + 1);
        TSingleton<Global>.Singleton.socialAndStats.OnCustomEvent("Challenge_Rank", map);
    }

    /// <summary>
    /// Every child except "bg" pops in, in hierarchy order, each 0.1 s after the one before.
    /// </summary>
    void ShowAnimation()
    {
        int i = 0;
        foreach(Transform tf in transform)
        {
            if (tf.name != "bg")
            {
                tf.localScale = Vector3.zero;
                tf.DOScale(1, 0.2f).SetEase(Ease.OutQuad).SetDelay(i++ * 0.1f);
            }
        }
    }
}
