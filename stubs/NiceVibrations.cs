// Stand-in for the NiceVibrations haptics plug-in (MoreMountains.NiceVibrations), not the real
// plug-in: there is no device here, so a haptic is logged.
using UnityEngine;

namespace MoreMountains.NiceVibrations
{
    public enum HapticTypes { LightImpact }

    public static class MMVibrationManager
    {
        public static void Haptic(HapticTypes type) { Debug.Log("Haptic: " + type); }
    }
}
