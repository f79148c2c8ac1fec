/*
 * Starts looping DOTween animations on transforms and keeps one sequence per transform in a static
 * table, so every start first cancels whatever that transform had.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class CommonAnimations
{
    static Dictionary<Transform, Sequence> sequences = new Dictionary<Transform, Sequence>();
    public static void BubbleAnimation(Transform transform) {
        // Cancelling first keeps a duplicate key out of the table for Add and resets the scale to
        // 1.
        CancelAnimation(transform);
        Sequence s = DOTween.Sequence();
        // One cycle grows to 1.15 in 0.2 s and shrinks back in 0.2 s, repeating forever.
        s.Append(transform.DOScale(1.15f, 0.2f).SetEase(Ease.InQuad));
        s.Append(transform.DOScale(1, 0.2f).SetEase(Ease.OutQuad));
        s.SetLoops(-1);
        sequences.Add(transform, s);
    }

    public static void UpAndDownAnimation(Transform transform) {
        CancelAnimation(transform);
        // The base position is read at call time, so a restart mid-motion makes the current
        // position the new base. Each cycle rises 50 units in 1.5 s and returns in 1.5 s.
        Vector3 pos = transform.GetComponent<RectTransform>().anchoredPosition;
        Sequence s = DOTween.Sequence();
        s.Append(transform.GetComponent<RectTransform>().DOAnchorPos(pos + new Vector3(0f, 50f), 1.5f).SetEase(Ease.OutSine));
        s.Append(transform.GetComponent<RectTransform>().DOAnchorPos(pos, 1.5f).SetEase(Ease.OutSine));
        s.SetLoops(-1);
        sequences.Add(transform, s);
    }

    public static void CancelAnimation(Transform transform) {
        transform.DOKill();
        if (sequences.ContainsKey(transform)) {
            sequences[transform].Kill();
            sequences.Remove(transform);
        }
        transform.localScale = Vector3.one;
    }
}
