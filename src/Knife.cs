using UnityEngine;

public class Knife : MonoBehaviour
{
    private int combo;

    /// <summary>
    /// Cuts a fruit: counts it for this knife and raises OnFruitCut.
    /// </summary>
    public void Cut(Fruit fruit)
    {
        combo++;
        EventManager.TriggerEvent(EVENT_TYPE.OnFruitCut, fruit);
    }

    public int GetCombo()
    {
        return combo;
    }
}
