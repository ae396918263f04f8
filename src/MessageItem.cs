/*
 * Once enabled, the message waits three seconds, fades its CanvasGroup out over 0.3 seconds and
 * destroys itself. The waits use scaled time, so they stretch while time is slowed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MessageItem : MonoBehaviour
{
    public Text value;

    void OnEnable()
    {
        StartCoroutine(DisableMessage());
    }

    IEnumerator DisableMessage()
    {
        yield return new WaitForSeconds(3f);
        GetComponent<CanvasGroup>().DOFade(0f, 0.3f);
        yield return new WaitForSeconds(0.4f);
        Destroy(gameObject);
    }
}
