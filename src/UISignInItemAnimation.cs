/*
 * On each enable, pops in the sign-in items one after another, then the sibling double-reward
 * button, and fades in the OK button's text.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UISignInItemAnimation : MonoBehaviour
{

    private void OnEnable() {
        int counter = 0;
        foreach (Transform item in transform) {
            item.localScale = Vector3.zero;
            // The delay grows by 0.06 s per item. With 7 items, the last starts at 0.56 s and the
            // double-reward button, taking the next slot, starts at 0.62 s.
            item.DOScale(1, 0.3f).SetEase(Ease.OutBack).SetDelay((0.2f + counter * 0.06f));
            counter++;
        }
        if (transform.parent.Find("DoubleRewardButton")) {
            Transform btn = transform.parent.Find("DoubleRewardButton");
            btn.localScale = Vector3.zero;
            btn.DOScale(1, 0.3f).SetEase(Ease.OutBack).SetDelay((0.2f + counter * 0.06f));
        }
        if (transform.parent.Find("OKButton")) {
            Text text = transform.parent.Find("OKButton").Find("Text").GetComponent<Text>();
            text.enabled = false;
            text.DOFade(0,0);
            text.enabled = true;
            text.DOFade(1, 2f).SetDelay(1.5f);
        }
    }
}
