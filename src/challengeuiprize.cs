/*
 * Shows the fixed prize table, one row per rank band taken from ChallengeConfig, and hides itself
 * when OK is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChallengeUIPrize : ChallengeUIBase
{

    public Transform title;
    public Transform[] subtitle;
    public Transform[] rows;
    public Transform btn;
    public Image[] icons;
    public Text[] prizes;

    public Sprite imgCoin;
    public Sprite imgDiamond;

    private void Awake()
    {
        // Five rows mirror the five bands of ChallengeConfig.prize and diamond, so icons and
        // prizes need at least five entries.
        for (int i = 0; i < 5; ++i)
        {
            icons[i].sprite = ChallengeConfig.diamond[i]? imgDiamond : imgCoin;
            prizes[i].text = ChallengeConfig.prize[i].ToString();
        }
    }

    void OnEnable()
    {
    }

    public void OnClickOK()
    {
        gameObject.SetActive(false);
    }

}
