/*
 * Base for challenge panels that need to reach the ChallengeUIManager through uiManager.
 */
using UnityEngine;

public class ChallengeUIBase : MonoBehaviour
{
    [HideInInspector]
    public ChallengeUIManager uiManager;
}
