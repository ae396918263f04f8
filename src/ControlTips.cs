/*
 * Shows the left-handed or right-handed control tips based on the saved LEFT-HANDED preference.
 * After 10 seconds it fades this object's CanvasGroup to zero over 0.3 seconds with DOTween, then
 * destroys the object. A CanvasGroup must be on the same object.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class ControlTips : MonoBehaviour 
{
	
	public GameObject leftHandedTips;

	public GameObject rightHandedTips;


	void Start ()
	{
		if (PlayerPrefs.GetInt ("LEFT-HANDED", 0) == 1) 
		{
			leftHandedTips.SetActive (true);
			rightHandedTips.SetActive (false);
		} 
		else 
		{
			leftHandedTips.SetActive (false);
			rightHandedTips.SetActive (true);
		}

		StartCoroutine (ShowControlTips ());

	}
	
	void Update () 
	{
		
	}

	IEnumerator ShowControlTips()
	{
		yield return new WaitForSeconds (10f);
		GetComponent<CanvasGroup> ().DOFade (0, 0.3f).OnComplete (FadeValue0);
	}

	public void FadeValue0()
	{
		Destroy (gameObject);
	}
}
