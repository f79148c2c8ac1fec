/*
 * Builds Resources paths: configs under config/, audio under audio/, sprites under sprite_path;
 * the other prefixes are public for callers.
 */
using UnityEngine;

public class ResourceHelper
{
    public static string knife_path = "knife/";
    public static string animation_path = "animation/";
    public static string effect_path = "effect/";
    public static string fruit_path = "fruit/";
    public static string sprite_path = "sprite/";

    public static string LoadConfigString(string name)
    {
        // Resources.Load gives null for a missing file, so .text throws here, while the audio and
        // sprite loaders return null.
        return Resources.Load<TextAsset>("config/" + name).text;
    }

    public static AudioClip LoadAudio(string name)
    {
        return Resources.Load<AudioClip>("audio/" + name);
    }

    public static Sprite LoadSprite(string name)
    {
        return Resources.Load<Sprite>(sprite_path + name);
    }
}
