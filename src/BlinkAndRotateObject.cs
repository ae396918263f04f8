/*
 * Spins the object every frame at a world-space rotation rate and, when blinkGO is set on enable,
 * pulses the emission colour of the listed renderers' materials up to grey and back to black in a
 * repeating cycle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class BlinkAndRotateObject : MonoBehaviour {	
	public Vector3 rotationSpeed;			//Скорость вращения
	public bool blinkGO = true;				//Если True то мигание включено
	public List<MeshRenderer> blinkMeshRenderers = new List<MeshRenderer>(); //Рендереры мигающих объектов
	public float blinkPeriod = 2f;			//Время между миганиями (моргания)

	private void OnEnable(){
		if(blinkGO){
			StartCoroutine (Blink());
		}
	}

	private void Update () {
		transform.Rotate (rotationSpeed * Time.deltaTime, Space.World);
	}

	/// <summary>
	/// Each cycle tweens emission to grey over 0.5 s, waits 0.5 s, tweens back to black, waits
	/// blinkPeriod, then starts a new run of itself; with blinkPeriod 2 a blink begins every 2.5 s.
	/// </summary>
	private IEnumerator Blink(){
		foreach(MeshRenderer meshRenderer in blinkMeshRenderers){
			foreach (Material mat in meshRenderer.materials) {
				mat.DOColor( new Color(75f/255f, 75f/255f, 75f/255f), "_EmissionColor", 0.5f).SetEase(Ease.InOutQuad);
			}
		}
		yield return new WaitForSeconds (0.5f);
		foreach(MeshRenderer meshRenderer in blinkMeshRenderers){
			foreach (Material mat in meshRenderer.materials) {
				mat.DOColor( new Color(0, 0, 0), "_EmissionColor", 0.5f).SetEase(Ease.InOutQuad);
			}
		}
		yield return new WaitForSeconds (blinkPeriod);
		StartCoroutine (Blink());
	}
}
