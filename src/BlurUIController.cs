/*
 * Tweens the shared UI material's Radius float up to 8 or back down to 0, each over its own
 * duration.
 */
using UnityEngine;
using DG.Tweening;

public class BlurUIController : MonoBehaviour 
{

	public Material blurUIMaterial;
	public float timeBlurOn;
	public float timeBlurOff;

	public void BlurOn ()
	{
		blurUIMaterial.DOFloat (8, "Radius", timeBlurOn);
	}

	public void BlurOff ()
	{
		blurUIMaterial.DOFloat (0, "Radius", timeBlurOff);
	}
}
