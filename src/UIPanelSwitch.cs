using UnityEngine;

public class UIPanelSwitch : MonoBehaviour
{
    public static UIPanelSwitch instan;

    /// <summary>
    /// Set by a VIP purchase.
    /// </summary>
    public bool isVip;

    void Awake()
    {
        instan = this;
    }
}
