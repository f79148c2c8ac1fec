/*
 * Builds and animates the top-ten list. Init creates one row per entry of manager.players and only
 * redraws on later calls. Refresh redraws row i from players[i]. When the player's rank changed,
 * OnDefeat opens placeholder gaps, lifts out the row now showing the player and puts it where the
 * player's old row was. Update then scrolls the content to the new rank and flies the row into its
 * gap before restoring the normal layout. A targetHeight of -1 means no scroll is running.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ChallengeToptenScrollView : MonoBehaviour
{
    public GameObject itemPrefab;
    public RectTransform itemRoot;

    public ScrollRect rect;

    private ChallengeToptenManager manager;

    private GameObject blank1;
    private GameObject blank2;
    private System.Collections.Generic.List<ChallengeToptenScrollViewItem> items = new System.Collections.Generic.List<ChallengeToptenScrollViewItem>();
    private void Awake()
    {
        rect = gameObject.GetComponent<ScrollRect>();
    }
    private float targetHeight = -1;
    public void Init(ChallengeToptenManager manager)
    {
        // Repeat calls redraw the existing rows instead of creating more; manager is only stored
        // on the first call.
        if (items.Count > 0)
        {
            Refresh();
            return;
        }
        this.manager = manager;
        for (int i = 0; i < manager.players.Count; i++)
        {
            GameObject go = Instantiate(itemPrefab);
            go.transform.SetParent(itemRoot);
            go.transform.localScale = Vector3.one;
            var item = go.GetComponent<ChallengeToptenScrollViewItem>();
            item.manager = manager;
            item.Refresh(i, manager.players[i]);
            items.Add(item);
        }
        // Each row is 156 high, so 10 players give a 1560-high content area.
        itemRoot.sizeDelta = new Vector2(0, 156 * items.Count);
    }
    public void Refresh()
    {
        // Detaching every row and re-adding it in index order resets sibling order, so the layout
        // order matches the list order.
        for (int i = 0; i < items.Count; i++)
        {
            items[i].transform.SetParent(transform);
        }
        for (int i = 0; i < items.Count; i++)
        {
            items[i].transform.SetParent(itemRoot);
            items[i].transform.localScale = Vector3.one;
            items[i].Refresh(i, manager.players[i]);
        }
    }
    public void OnDefeat()
    {
        // me is the row still flagged as the player's from the previous draw, and nowIndex is the
        // player's new place.
        int me = 0;
        int nowIndex = manager.players.IndexOf(manager.me);
        for (int i = 0; i < items.Count; i++)
        {
            var item = items[i];
            if (item.tipMe.activeSelf)
            {
                me = i;
                break;
            }
        }
        if (me != nowIndex)
        {
            // Manual scrolling is blocked until the animation's OnComplete turns it back on.
            rect.vertical = false;
            blank1 = new GameObject();
            blank1.AddComponent<RectTransform>();
            blank2 = new GameObject();
            blank2.AddComponent<RectTransform>();
            for (int i = 0; i < items.Count; i++)
            {
                items[i].transform.SetParent(transform);
            }
            // blank2 holds the slot before the new-rank row, and blank1 sits after the old-rank
            // row. Once that row is lifted out, there are items.Count + 1 children, which matches
            // the height set below.
            for (int i = 0; i < items.Count; i++)
            {
                if (i == nowIndex)
                {
                    blank2.transform.SetParent(itemRoot);
                }
                items[i].transform.SetParent(itemRoot);
                items[i].transform.localScale = Vector3.one;
                items[i].Refresh(i, manager.players[i]);
                if (i == me)
                {
                    blank1.transform.SetParent(itemRoot);
                }
            }
            itemRoot.sizeDelta = new Vector2(0, 156 * (items.Count + 1));
            // Puts the old rank in view: me = 9 gives 780, and ranks in the top five give 0.
            itemRoot.localPosition = new Vector3(0, Mathf.Max(0, me - 4) * 156);

            items[nowIndex].transform.SetParent(transform.parent);
            // The lifted row appears over the old rank's row and is nudged by (1,1) after half a
            // second.
            items[nowIndex].transform.position = items[me].transform.position;
            items[nowIndex].transform.DOMove(items[nowIndex].transform.position + (new Vector3(1f, 1f)), 0.5f).SetDelay(0.5f);
            DOVirtual.DelayedCall(1.2f, () =>
            {
                // After 1.2 s, this sets the scroll target two rows above the new rank, e.g.
                // nowIndex 6 gives 624.
                targetHeight = Mathf.Max(0, nowIndex - 2) * 156;
            });
        }
        else
        {
            Refresh();
        }
    }
    void Update()
    {
        if (targetHeight != -1)
        {
            // The content moves 10 units per frame toward smaller y; if it is already below the
            // target, the first frame snaps it there.
            itemRoot.localPosition = new Vector3(0, itemRoot.localPosition.y - 10);
            if (itemRoot.localPosition.y <= targetHeight)
            {
                itemRoot.localPosition = new Vector2(0, targetHeight);
                targetHeight = -1;
                int nowIndex = manager.players.IndexOf(manager.me);
                // Once the row lands in blank2, the placeholders go, the rows are redrawn, and the
                // normal height and scrolling return.
                items[nowIndex].transform.DOMove(blank2.transform.position, 0.5f).SetDelay(0.5f).OnComplete(() =>
                {
                    Destroy(blank1);
                    Destroy(blank2);
                    Refresh();
                    itemRoot.sizeDelta = new Vector2(0, 156 * items.Count);
                    rect.vertical = true;
                });
            }
        }
    }
}
