/*
 * Plays configured sound effects, keeps the saved mute and vibrate switches, and triggers haptics.
 * The constructor turns the config's parallel id, file and volume arrays into a lookup by id,
 * which PlaySFX reads by casting the AUDIO_SFX value to int. Mute and vibrate are stored as 0 or 1
 * and flipped by taking 1 minus the value. Looping sounds are kept by name so they can be paused
 * and resumed.
 */
using UnityEngine;
using MoreMountains.NiceVibrations;

public class AudioManager {
    public System.Collections.Generic.Dictionary<int, AudioConfigItem> configs = new System.Collections.Generic.Dictionary<int, AudioConfigItem>();
    public System.Collections.Generic.Dictionary<AUDIO_SFX, AudioSource> loop_audios = new System.Collections.Generic.Dictionary<AUDIO_SFX, AudioSource>();

    public AudioManager() {
        InitAudios();
    }

    private void InitAudios() {
        for (var i = 0; i < TSingleton<Global>.Singleton.configManager.audioConfig.id.Length; i++) {
            AudioConfigItem item = new AudioConfigItem();
            item.id = TSingleton<Global>.Singleton.configManager.audioConfig.id[i];
            item.file = TSingleton<Global>.Singleton.configManager.audioConfig.file[i];
            item.volume = TSingleton<Global>.Singleton.configManager.audioConfig.volume[i];
            // The three arrays are read at the same index; a repeated id makes Dictionary.Add
            // throw.
            configs.Add(item.id, item);
        }
        //INIT
        AudioListener.volume = 1 - TSingleton<Global>.Singleton.saveManager.playerData.mute;
    }

    public void ToggleMute() {
        TSingleton<Global>.Singleton.saveManager.playerData.mute = 1 - TSingleton<Global>.Singleton.saveManager.playerData.mute;
        TSingleton<Global>.Singleton.saveManager.SaveData();
        AudioListener.volume = 1 - TSingleton<Global>.Singleton.saveManager.playerData.mute;
    }

    public bool IsMute() {
        return (TSingleton<Global>.Singleton.saveManager.playerData.mute == 1);
    }

    public void ToggleVibrate() {
        TSingleton<Global>.Singleton.saveManager.playerData.vibrate = 1 - TSingleton<Global>.Singleton.saveManager.playerData.vibrate;
        TSingleton<Global>.Singleton.saveManager.SaveData();
    }

    public bool IsVibrate() {
        return (TSingleton<Global>.Singleton.saveManager.playerData.vibrate == 1);
    }

    public AudioSource PlaySFX(AUDIO_SFX name, bool loop = false) {
        AudioSource source = null;
        // If the name has no config, nothing plays and null is returned.
        if (configs.ContainsKey((int)name)) {
            AudioConfigItem item = configs[(int)name];
            source = LeanAudio.play(ResourceHelper.LoadAudio(item.file), item.volume, loop);
            source.loop = loop;
            // Only the first looping source per name is kept. A later looping play of the same
            // name isn't tracked, so pause and resume act on the first one.
            if (loop && !loop_audios.ContainsKey(name)) {
                loop_audios.Add(name, source);
            }
        }
        return source;
    }

    public void Vibrate(VIBRATE_TYPE type) {
        if (IsVibrate()) {
            // Only LIGHT produces a haptic; every other type does nothing.
            switch (type) {
                case VIBRATE_TYPE.LIGHT: {
                        MMVibrationManager.Haptic(HapticTypes.LightImpact);
                        break;
                    }
                default: {
                        break;
                    }
            }
        }
    }

    public void PauseLoopAudio(AUDIO_SFX name) {
        if (loop_audios.ContainsKey(name)) {
            loop_audios[name].Pause();
        }
    }
    public void ResumeLoopAudio(AUDIO_SFX name) {
        if (loop_audios.ContainsKey(name)) {
            loop_audios[name].Play();
        }
    }
}
