/*
 * Extends Pause with a fading menu. FadeMenu(1) fades the CanvasGroup in from zero, and any other
 * value unpauses and fades out. The closing flag records the latest direction, so each completion
 * callback fires its event only if no reversal happened during the tween.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class MenuBase : Pause
{
    public CanvasGroup canvasGroup;
    public float fadeTime;
    public UnityEvent openMenuEvent;
    public UnityEvent closeMenuEvent;
    public UnityEvent fade1_CompleteMenuEvent;
    public UnityEvent fade0_CompleteMenuEvent;
    private bool closing;

    public void FadeMenu(float endValue)
    {
        if(endValue == 1)
        {
            closing = false;
            // Alpha is forced to 0 so the open fade always starts from transparent, even after an
            // interrupted close.
            canvasGroup.alpha = 0;
            canvasGroup.DOFade(endValue, fadeTime).OnComplete(FadeValue1);
        }
        else
        {
            closing = true;
            ActivatePause(false);
            canvasGroup.DOFade(endValue, fadeTime).OnComplete(FadeValue0);
        }
    }
    void FadeValue1()
    {
        // If a close begins before the open fade ends, the open-complete event is skipped.
        if (!closing)
        {
            fade1_CompleteMenuEvent.Invoke();
        }
       
    }
    void FadeValue0()
    {
        // If an open begins before the close fade ends, the close-complete event is skipped.
        if (closing)
        {
            fade0_CompleteMenuEvent.Invoke();
        }

    }
}
