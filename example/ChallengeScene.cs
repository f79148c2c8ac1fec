/*
 * Builds the challenge scene in code and returns its ChallengeUIManager. Camera and ClientApp are
 * created on active objects first, so Global is set up before any challenge component wakes.
 * Everything else hangs under a root that stays inactive until the end. Panel makes each child
 * object and Fill, through Make, puts new Unity objects into the public fields the scene would
 * have set. Project-type fields such as toptenManager are wired by hand, because Fill leaves them
 * alone.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity's part: builds in code what the challenge scene holds, wires the fields the scene would,
/// and activates it, ClientApp first.
/// </summary>
public static class ChallengeScene
{
    public static ChallengeUIManager Build()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        new GameObject("ClientApp").AddComponent<ClientApp>();
        GameObject root = new GameObject("Challenge");
        // While the root is inactive, components added under it get no Awake or OnEnable, so their
        // fields can be filled first.
        root.SetActive(false);
        ChallengeUIManager ui = root.AddComponent<ChallengeUIManager>();
        ui.uiHome = Panel<ChallengeUIHome>(root, "uiHome", true);
        ui.uiWeapon = Panel<ChallengeWeaponPrepare>(root, "uiWeapon", false);
        ui.uiGame = Panel<ChallengeUIGame>(root, "uiGame", false);
        ui.uiContinue = Panel<ChallengeUIContinue>(root, "uiContinue", false);
        ui.uiResult = Panel<ChallengeUIResult>(root, "uiResult", false);
        ui.uiPrize = Panel<ChallengeUIPrize>(root, "uiPrize", false);
        ui.goldPanel = Panel<UIGoldPanel>(root, "goldPanel", true);
        Fill(ui);
        // Fill gave fadeImage a new Image; it is made fully transparent black here so it starts
        // invisible.
        ui.fadeImage.color = new Color(0, 0, 0, 0);

        // Fill(ui) skipped toptenManager because its type is not in a UnityEngine namespace, so
        // the top-ten branch is built and linked both ways here.
        ChallengeToptenManager topten = Panel<ChallengeToptenManager>(ui.uiHome.gameObject, "topten", true);
        ui.toptenManager = topten;
        topten.uiManager = ui;
        topten.scrollView = Panel<ChallengeToptenScrollView>(topten.gameObject, "scrollView", true);
        topten.scrollView.gameObject.AddComponent<ScrollRect>();
        GameObject prefabs = new GameObject("prefabs");
        prefabs.SetActive(false);
        // The row is active itself, so copies made from it start active, while its inactive
        // prefabs parent keeps the template out of the running scene.
        topten.scrollView.itemPrefab = Panel<ChallengeToptenScrollViewItem>(prefabs, "row", true).gameObject;
        Fill(topten);
        Fill(topten.scrollView);

        // Activating the root now runs Awake and OnEnable on every active child, with all fields
        // already set.
        root.SetActive(true);
        return ui;
    }

    /// <summary>
    /// The object is set active or inactive before the component is added, so an inactive panel's
    /// component does not wake until it is shown.
    /// </summary>
    private static T Panel<T>(GameObject parent, string name, bool active) where T : Component
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        go.transform.SetParent(parent.transform);
        T panel = go.AddComponent<T>();
        Fill(panel);
        return panel;
    }

    /// <summary>
    /// Gives each unset public field of a Unity type a child object of that type (arrays five long).
    /// </summary>
    private static void Fill(Component owner)
    {
        // Only public instance fields are looked at; private and [SerializeField] fields are left
        // unset.
        foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
            // Skips fields that already hold a value, fields that are not UnityEngine.Object
            // types, and types outside UnityEngine namespaces. Text, Image, Transform and
            // GameObject fields get filled; project components stay null. A List<Image> field is
            // not an array, so it keeps its initializer.
            if (field.GetValue(owner) != null || !typeof(UnityEngine.Object).IsAssignableFrom(type) || type.Namespace?.StartsWith("UnityEngine") != true)
            {
                continue;
            }
            if (!field.FieldType.IsArray)
            {
                field.SetValue(owner, Make(owner, type, field.Name));
                continue;
            }
            // Array elements are named after the field plus their index, e.g. weapons0 to
            // weapons4.
            Array array = Array.CreateInstance(type, 5);
            for (int i = 0; i < 5; i++)
            {
                array.SetValue(Make(owner, type, field.Name + i), i);
            }
            field.SetValue(owner, array);
        }
    }

    private static UnityEngine.Object Make(Component owner, Type type, string name)
    {
        // Types that are neither components nor GameObjects, such as a Sprite, are created
        // directly and do not get an object in the hierarchy.
        if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
        {
            UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
        GameObject go = new GameObject(name);
        go.transform.SetParent(owner.transform);
        if (type == typeof(GameObject))
        {
            return go;
        }
        // A plain Transform field gets the child's existing transform, since a GameObject cannot
        // take a second one; RectTransform goes through AddComponent, which replaces the
        // Transform.
        return typeof(Transform).IsAssignableFrom(type) && type != typeof(RectTransform) ? go.transform : go.AddComponent(type);
    }
}
