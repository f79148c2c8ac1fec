/*
 * Unlocks weapons 1 to 80, either through a button or through a secret touch sequence. Each touch
 * is mapped, in the frame it begins, to a screen quadrant by its world position around the origin.
 * Eight matching touches in a row complete the sequence.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using TigerForge;
using UnityEngine.SceneManagement;

public class CheatToolkit : MonoBehaviour
{
    int[] unlock_weapon = new int[] { 1, 3, 1, 3, 4, 2, 4, 2 };
    int index = 0;
    private static UnityAction gt;
    Vector3 lastMousePosition;
    public CheatToolkit() {
    }

    void Start() {
        index = 0;
        transform.Find("RestoreButton").GetComponent<Button>().onClick.AddListener((delegate {
            for (int i = 1; i < 81; i++) {
                TSingleton<Global>.Singleton.saveManager.SetWeaponUnlock(i);
            }
        }));
    }

    void Update() {
        foreach (Touch touch in Input.touches) {
            if (touch.phase == TouchPhase.Began) {
                HandleTouch(touch);
            }
        }
    }

    void HandleTouch(Touch touch) {

        int direction = GetDirectionOfTouch(touch);
        // Each touch counts as one step in the frame it begins; a mismatch resets progress to 0.
        if (unlock_weapon[index] == direction) {
            index++;
        }
        else {
            // For touches 1, 3, 1, 1, the fourth touch expects 3 and resets progress. It is not
            // counted as a new first step, so the next touch must be 1 again.
            index = 0;
        }
        if (index == unlock_weapon.Length) {
            index = 0;
            Debug.Log("给你给你");
            for (int i = 1; i < 81; i++) {
                TSingleton<Global>.Singleton.saveManager.SetWeaponUnlock(i);
            }
        }
    }

    // Cheat

    int GetDirectionOfTouch(Touch touch) {
        Vector2 pointAsVector = Camera.main.ScreenToWorldPoint(new Vector2(touch.position.x, touch.position.y));
        // Quadrants: 1 is upper left, 2 upper right, 3 lower right and 4 lower left. A point on an
        // axis returns 0, which never matches a step.
        if (pointAsVector.x < 0 && pointAsVector.y > 0) {
            return 1;
        }
        if (pointAsVector.x > 0 && pointAsVector.y > 0) {
            return 2;
        }
        if (pointAsVector.x > 0 && pointAsVector.y < 0) {
            return 3;
        }
        if (pointAsVector.x < 0 && pointAsVector.y < 0) {
            return 4;
        }
        return 0;
    }

}
