/*
 * Fades this object's CanvasGroup to transparent on enable, then may destroy its root object two
 * seconds later.
 */
using UnityEngine;
using DG.Tweening;

public class FadeScreen : MonoBehaviour
{
    public bool destroyAfterFade;
    public float fadeTime = 1f;
    private void OnEnable()
    {
        Fade(0f, fadeTime);
        
    }

    public void Fade(float value, float time)
    {
        GetComponent<CanvasGroup>().DOFade(value, time);
        // Needs a WaveController in the scene; the root is destroyed from wave 2 on, or always
        // when destroyAfterFade is set.
        if (FindObjectOfType<WaveController>().currentWave>1||destroyAfterFade)Destroy(transform.root.gameObject, 2f);

    }
}
