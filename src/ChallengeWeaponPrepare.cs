/*
 * Runs the pre-game weapon panel. On enable it flies the home screen's weapon images out of icon
 * into their slots with staggered tweens. OnStartGame flies the same images into the game's life
 * slots and shrinks them. It then puts them back at their home positions while hidden, and raises
 * OnChallengeBackStartGame once the tweens are done. ChallengeUIManager handles that event to swap
 * to the game panel, and the start is also logged as a custom event with the weapon count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChallengeWeaponPrepare : ChallengeUIBase
{
    public Transform icon;

    public void OnEnable() {
        uiManager.uiHome.CheckNeedCreateWeapons();
        for (int i = 0; i < uiManager.uiHome.weaponImages.Count; ++i) {
            Transform tt = uiManager.uiHome.weaponImages[i].transform;
            // Each image starts invisible at the icon so it grows out of it; DOKill stops leftover
            // tweens from an earlier open or start.
            tt.localScale = Vector3.zero;
            tt.transform.position = icon.transform.position;
            tt.DOKill();
            // Image i starts after 0.5 + 0.1·i s, so image 0 starts at 0.5 s and image 3 at 0.8 s.
            tt.DOMove(uiManager.uiHome.weaponPos[i], 0.2f).SetDelay(0.5f + i * 0.1f).SetEase(Ease.OutQuad);
            tt.DOScale(1, 0.2f).SetDelay(0.5f + i * 0.1f).SetEase(Ease.OutQuad);
        }
        uiManager.goldPanel.gameObject.SetActive(true);
    }

    public void OnStartGame() {
        // The scale tween for slot i ends at 0.4 + 0.1·i s, so this delay is timed to fire about
        // when the last slot finishes.
        DOVirtual.DelayedCall(0.4f + TSingleton<Global>.Singleton.saveManager.playerData.challenge_weapons.Count * 0.1f, () => {
            uiManager.uiGame.scoreObj.SetActive(true);
            uiManager.uiGame.objLifes[0].transform.Find("now").gameObject.SetActive(true);
            EventManager.TriggerEvent(EVENT_TYPE.OnChallengeBackStartGame);
        });
        uiManager.uiGame.gameObject.SetActive(true);
        uiManager.uiGame.scoreObj.SetActive(false);
        uiManager.uiGame.InitLife();
        // weaponImages and weaponPos are indexed with the same i, so each needs at least as many
        // entries as objLifes.
        for (int i = 0; i < uiManager.uiGame.objLifes.Count; ++i) {
            Transform weapon = uiManager.uiHome.weaponImages[i].transform;
            Transform target = uiManager.uiGame.objLifes[i].transform;
            Vector3 originPos = uiManager.uiHome.weaponPos[i];
            weapon.DOMove(target.position, 0.2f).SetDelay(i * 0.1f).SetEase(Ease.OutQuad);
            weapon.DOScale(0, 0.2f).SetDelay(0.2f + i * 0.1f).SetEase(Ease.OutQuad).OnComplete(() => {
                // Restoring the position while the image is at scale zero returns it to its home
                // slot without a visible jump.
                weapon.transform.position = originPos;
                target.Find("alive").gameObject.SetActive(true);
            });
        }
        Dictionary<string, object> map = new Dictionary<string, object>();
        map.Add("weapon_count", TSingleton<Global>.Singleton.saveManager.playerData.challenge_weapons.Count);
        TSingleton<Global>.Singleton.socialAndStats.OnCustomEvent("Challenge_Start", map);
    }
}
