public enum PREFAB_TYPE
{
    KNIFE,
    ANIMATION,
    EFFECT,
    FRUIT,
    SPRITE
}

/// <summary>
/// Each value is an id of the audio data.
/// </summary>
public enum AUDIO_SFX
{
    BUTTON = 1,
    CUT = 2,
    COIN = 3,
    BGM = 4
}

public enum VIBRATE_TYPE
{
    LIGHT,
    MEDIUM,
    HEAVY
}

public enum AD_REWARD_STATUS
{
    IDLE
}

public enum VIDEO_AD_TYPE
{
    DANCEBYTE
}
