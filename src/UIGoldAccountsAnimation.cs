/*
 * Plays a staggered pop-in each time the panel is enabled. Every element is set to scale zero and
 * grown back with an overshoot ease at its own delay, from the trophy at 0.2 s to the no-thanks
 * button at 0.7 s.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UIGoldAccountsAnimation : MonoBehaviour {

    private void OnEnable() {
        Transform goldBar = transform.Find("TitleText");
        Transform trophy = transform.Find("TrophyImage");
        Transform gold = transform.Find("Gold");
        Transform tripleButton = transform.Find("TripleButton");
        Transform noThankButton = transform.Find("NoThankButton");
        Text noThankText = noThankButton.Find("Text").GetComponent<Text>();

        Transform effectImage = transform.Find("EffectImage");
        // The effect's Animator stays off until its scale-in ends at 0.6 s.
        effectImage.GetComponent<Animator>().enabled = false;
        // The no-thanks text starts transparent and fades in from 1 s to 2 s. Its button only
        // becomes clickable when that fade completes.
        noThankText.DOFade(0, 0);
        noThankButton.GetComponent<Button>().interactable = false;

        effectImage.localScale = Vector3.zero;
        goldBar.localScale = Vector3.zero;
        trophy.localScale = Vector3.zero;
        gold.localScale = Vector3.zero;
        tripleButton.localScale = Vector3.zero;
        noThankButton.localScale = Vector3.zero;

        effectImage.DOScale(1, 0.3f).SetEase(Ease.OutBack).SetDelay(0.3f).OnComplete(() => {
            effectImage.GetComponent<Animator>().enabled = true;
        });
        trophy.DOScale(1, 0.3f).SetEase(Ease.OutBack).SetDelay(0.2f);
        gold.DOScale(1, 0.3f).SetEase(Ease.OutBack).SetDelay(0.3f);
        goldBar.DOScale(1, 0.3f).SetEase(Ease.OutBack).SetDelay(0.4f);
        tripleButton.DOScale(1, 0.3f).SetEase(Ease.OutBack).SetDelay(0.6f);
        noThankButton.DOScale(1, 0.3f).SetEase(Ease.OutBack).SetDelay(0.7f);
        noThankText.DOFade(1, 1f).SetDelay(1f).OnComplete(()=> {
            noThankButton.GetComponent<Button>().interactable = true;
        });
        // The bubble loop starts at 0.9 s, after the triple button's pop-in ends at 0.6 + 0.3 s.
        // Passing true runs this delay on unscaled time.
        DOVirtual.DelayedCall(0.9f, () => {
            CommonAnimations.BubbleAnimation(tripleButton);
        }, true);
    }
}
