/*
 * Polls every frame whether a rewarded ad is loaded. It switches the button between enabled with
 * the btn_cyan sprite and disabled with the btn_gary sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponADBtnState : MonoBehaviour {
    Button btn;
    Image ima;

    void Start() {
        btn = gameObject.GetComponent<Button>();
        ima = gameObject.GetComponent<Image>();
    }

    void Update() {
        // Each branch also checks the current interactable state, so the sprite is only reloaded
        // when availability changes.
        if (TSingleton<Global>.Singleton.adManager.IsRewardedAdAvailable() && !btn.interactable) {
            btn.interactable = true;
            ima.sprite = ResourceHelper.LoadSprite("btn_cyan");
        }
        else if (!TSingleton<Global>.Singleton.adManager.IsRewardedAdAvailable() && btn.interactable) {
            gameObject.GetComponent<Button>().interactable = false;
            ima.sprite = ResourceHelper.LoadSprite("btn_gary");
        }
    }
}
