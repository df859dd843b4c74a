using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Tween shortcuts for UI objects. Eases are given by their DOTween name ("OutQuint", "Linear");
/// an empty name keeps DOTween's default.
/// </summary>
public class DoTweenOperator
{
    private static DoTweenOperator instance;

    public static DoTweenOperator Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new DoTweenOperator();
            }
            return instance;
        }
    }

    /// <summary>
    /// Moves the object's layout position by the offset over the duration, then calls back.
    /// </summary>
    public Tween Move(CaltaDex.UIBaseObjectController target, Vector3 offset, float duration, string ease, UnityAction onComplete = null)
    {
        RectTransform rect = target.transform as RectTransform;
        Vector3 end = rect.anchoredPosition3D + offset;
        return DOTween.To(() => rect.anchoredPosition3D, v => rect.anchoredPosition3D = v, end, duration)
            .SetEase(GetEase(ease)).SetTarget(target).OnComplete(() => onComplete?.Invoke());
    }

    /// <summary>
    /// Fades the group out to alpha 0, then calls back.
    /// </summary>
    public Tween FadeOut(CanvasGroup canvasGroup, float duration, string ease, UnityAction onComplete)
    {
        return canvasGroup.DOFade(0f, duration).SetEase(GetEase(ease)).OnComplete(() => onComplete?.Invoke());
    }

    /// <summary>
    /// Fades a graphic to the alpha; onStart runs at once and onComplete at the end.
    /// </summary>
    public Tween SetFadeAlpha(Graphic target, float duration, float alpha, UnityAction onStart, UnityAction onComplete, string ease)
    {
        onStart?.Invoke();
        return target.DOFade(alpha, duration).SetEase(GetEase(ease)).OnComplete(() => onComplete?.Invoke());
    }

    private static Ease GetEase(string ease)
    {
        return string.IsNullOrEmpty(ease) ? Ease.Unset : (Ease)Enum.Parse(typeof(Ease), ease);
    }
}
