/*
 * On enable, pops in the weapon grid items of each scroll page in a diagonal wave.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class UIWeaponMenuItemAnimation : MonoBehaviour {
    public ScrollRect scrollRect;
    private void Awake() {
        scrollRect = GetComponent<ScrollRect>();
    }

    private void OnEnable() {
        foreach (Transform sub in scrollRect.content) {
            int counter = 0;
            foreach (Transform item in sub) {
                int row = counter % 4;
                int col = counter / 4;
                item.localScale = Vector3.zero;
                // Items with equal row + col share a delay: item 5 gives row 1 and col 1, so it
                // starts at 0.3 s. The counter restarts for each page, so every page begins at 0.2
                // s.
                item.DOScale(1, 0.3f).SetEase(Ease.OutBack).SetDelay(0.2f + (row + col) * 0.05f);
                counter++;
            }
        }
    }
}
