using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the player's diamonds.
/// </summary>
public class UIGoldPanel : MonoBehaviour
{
    public Text diamond;

    void OnEnable()
    {
        Show();
    }

    void Show()
    {
        diamond.text = TSingleton<Global>.Singleton.saveManager.playerData.diamonds.ToString();
    }

    /// <summary>
    /// Flies a diamond from `from` to the counter, then shows the new total.
    /// </summary>
    public void DiamondProdution(int count, Vector3 from)
    {
        GameObject fly = new GameObject("diamond");
        fly.AddComponent<Image>();
        fly.transform.SetParent(transform);
        fly.transform.position = from;
        fly.transform.DOMove(diamond.transform.position, 0.5f).OnComplete(() =>
        {
            Destroy(fly);
            Show();
        });
    }
}
