/*
 * Draws one ranking row from a ChallengeToptenPlayer and saves name edits made in the player's own
 * row. Refresh chooses the rank display, the "mine" or normal sprites, up to five weapon icons and
 * a score or no-score image. OnNameChange copies the input text into the save data and saves it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengeToptenScrollViewItem : MonoBehaviour
{
    public Text txtNo;
    public Text txtName;
    public Text txtScore;
    public Image imgNo;
    public Image[] weapons;
    public Sprite[] spriteNo;

    public Sprite spriteMine;
    public Sprite spriteNormal;
    public Sprite bgSpriteMine;
    public Sprite bgSpriteNormal;

    public GameObject tipMe;
    public Image bg;
    public Image bgWeapon;
    public Image noscore;

    public InputField input;

    [HideInInspector]
    public ChallengeToptenManager manager;
    // Start is called before the first frame update
    void Start()
    {

    }
    public void Refresh(int index, ChallengeToptenPlayer player)
    {
        // Index 0–2 use the spriteNo images; from index 3 the text shows index + 1, so index 3
        // shows "4".
        if (index < 3)
        {
            txtNo.gameObject.SetActive(false);
            imgNo.gameObject.SetActive(true);
            imgNo.sprite = spriteNo[index];
        }
        else
        {
            txtNo.gameObject.SetActive(true);
            imgNo.gameObject.SetActive(false);
            txtNo.text = (index + 1).ToString();
        }
        input.text = player.name;
        // Only the player's own name field can be edited.
        input.enabled = player.me;
        txtScore.text = player.score.GetString();
        tipMe.SetActive(player.me);
        bgWeapon.sprite = player.me ? spriteMine : spriteNormal;
        noscore.sprite = player.me ? spriteMine : spriteNormal;
        bg.sprite = player.me ? bgSpriteMine : bgSpriteNormal;
        // There are five icon slots, and slots past the weapon count are hidden. Each icon is
        // loaded from its weapon config, set to native size, then scaled to 0.28.
        for (int j = 0; j < 5; j++)
        {
            weapons[j].gameObject.SetActive(j < player.weapons.Count);
            if (j < player.weapons.Count)
            {
                weapons[j].sprite = ResourceHelper.LoadSprite(TSingleton<Global>.Singleton.configManager.weaponConfigs[player.weapons[j]].image);
                weapons[j].SetNativeSize();
                weapons[j].transform.localScale = new Vector3(0.28f, 0.28f, 0.28f);
            }
        }
        // A zero score shows noscore and a positive score shows bgWeapon; a negative score hides
        // both.
        bgWeapon.gameObject.SetActive(player.score.GetValue() > 0);
        noscore.gameObject.SetActive(player.score.GetValue() == 0);
    }
    public void OnNameChange()
    {
        // Stores the edited name in playerData, then writes all save data.
        TSingleton<Global>.Singleton.saveManager.playerData.playername = input.text;
        TSingleton<Global>.Singleton.saveManager.SaveData();
    }
}
