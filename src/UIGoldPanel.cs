using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the player's diamonds and coins.
/// </summary>
public class UIGoldPanel : MonoBehaviour
{
    public Text diamond;
    public Text coin;

    void OnEnable()
    {
        Show();
    }

    void Show()
    {
        diamond.text = TSingleton<Global>.Singleton.saveManager.playerData.diamonds.ToString();
        coin.text = TSingleton<Global>.Singleton.saveManager.playerData.coins.ToString();
    }

    public void DiamondProdution(int count, Vector3 from)
    {
        Fly(from, diamond.transform);
    }

    public void CoinProdution(int count, Vector3 from)
    {
        Fly(from, coin.transform);
    }

    /// <summary>
    /// Flies an icon from `from` to the counter, then shows the new totals.
    /// </summary>
    void Fly(Vector3 from, Transform counter)
    {
        GameObject icon = new GameObject("icon");
        icon.AddComponent<Image>();
        icon.transform.SetParent(transform);
        icon.transform.position = from;
        icon.transform.DOMove(counter.position, 0.5f).OnComplete(() =>
        {
            Destroy(icon);
            Show();
        });
    }
}
