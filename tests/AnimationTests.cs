/*
 * Builds three UI hierarchies from named children got through TestScene.Child, attaches the
 * gold-account, sign-in and weapon-menu animation components, and advances simulated time to check
 * the scales, alphas and button states each animation ends in. It also checks that
 * CommonAnimations can cancel a looping pulse and that its up-and-down motion rises and returns.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AnimationTests
{
    [Fact]
    public void UiAnimationsReachTheirEndStates()
    {
        TestScene.Reset();
        GameObject gold = new GameObject("gold");
        // Added while inactive, the component gets Awake and OnEnable only at SetActive(true),
        // through ActivationChanged.
        gold.SetActive(false);
        Transform[] pops = new[] { "TitleText", "TrophyImage", "Gold" }.Select(n => TestScene.Child<Transform>(gold.transform, n)).ToArray();
        Transform triple = TestScene.Child<Transform>(gold.transform, "TripleButton");
        Button noThank = TestScene.Child<Button>(gold.transform, "NoThankButton");
        Text noThankText = TestScene.Child<Text>(noThank.transform, "Text");
        Animator effect = TestScene.Child<Animator>(gold.transform, "EffectImage");
        gold.AddComponent<UIGoldAccountsAnimation>();
        gold.SetActive(true);
        Assert.False(noThank.interactable);
        Assert.Equal(Vector3.zero, pops[0].localScale);
        // 2.1 seconds at steps of 1/60 is about 126 frames.
        MonoBehaviour.RunSeconds(2.1f);
        Assert.All(pops, t => Assert.Equal(Vector3.one, t.localScale));
        Assert.Equal(1, noThankText.color.a);
        Assert.True(noThank.interactable);
        Assert.True(effect.enabled);
        // The triple button is expected to be mid-pulse, so its scale is only bounded; after
        // CancelAnimation and 0.3 s it must be back at exactly one.
        Assert.InRange(triple.localScale.x, 1, 1.15f);
        CommonAnimations.CancelAnimation(triple);
        MonoBehaviour.RunSeconds(0.3f);
        Assert.Equal(Vector3.one, triple.localScale);

        GameObject signIn = new GameObject("signIn");
        Transform items = TestScene.Child<Transform>(signIn.transform, "items");
        Transform[] days = Enumerable.Range(0, 3).Select(i => TestScene.Child<Transform>(items, "day" + i)).ToArray();
        Transform doubleReward = TestScene.Child<Transform>(signIn.transform, "DoubleRewardButton");
        Text ok = TestScene.Child<Text>(TestScene.Child<Transform>(signIn.transform, "OKButton"), "Text");
        items.gameObject.AddComponent<UISignInItemAnimation>();
        // One frame runs Start and then the first Update, so the OK text must already be
        // transparent.
        MonoBehaviour.RunFrame();
        Assert.Equal(0, ok.color.a);
        MonoBehaviour.RunSeconds(3.6f);
        Assert.All(days.Append(doubleReward), t => Assert.Equal(Vector3.one, t.localScale));
        Assert.Equal(1, ok.color.a);

        GameObject menu = new GameObject("menu");
        menu.SetActive(false);
        ScrollRect scroll = menu.AddComponent<ScrollRect>();
        scroll.content = TestScene.Child<RectTransform>(menu.transform, "content");
        Transform page = TestScene.Child<Transform>(scroll.content, "page");
        Transform[] weapons = Enumerable.Range(0, 6).Select(i => TestScene.Child<Transform>(page, "weapon" + i)).ToArray();
        menu.AddComponent<UIWeaponMenuItemAnimation>();
        menu.SetActive(true);
        MonoBehaviour.RunSeconds(0.8f);
        Assert.All(weapons, t => Assert.Equal(Vector3.one, t.localScale));

        RectTransform bob = TestScene.Child<RectTransform>(menu.transform, "bob");
        // After 1.5 s the object is expected near its peak of 50, and about 1.4 s later back near
        // 0.
        CommonAnimations.UpAndDownAnimation(bob);
        MonoBehaviour.RunSeconds(1.5f);
        Assert.InRange(bob.anchoredPosition.y, 49, 50.01f);
        MonoBehaviour.RunSeconds(1.4f);
        Assert.InRange(bob.anchoredPosition.y, 0, 1);
    }
}
