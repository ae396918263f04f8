/*
 * Collects all child MeshRenderers at start, waits a quality-dependent delay, then raises each
 * material's _Dissolveamount from zero past 1 and destroys this object.
 */
using UnityEngine;
using System.Collections;

public class EnemyDeadParts : MonoBehaviour {

	public MeshRenderer[] enemyParts;
	private float fadeIndicator;

	// Use this for initialization
	void Start () {
		enemyParts = GetComponentsInChildren<MeshRenderer> ();
		StartCoroutine (DestroyEnemyParts ());
	}

	IEnumerator DestroyEnemyParts()
	{
        float destroyEnemyPartsTime = 0f;
        // Level 0 gives 5 s and levels 1 and 2 give 10 s; any other level leaves the delay at 0.
        switch (QualitySettings.GetQualityLevel()) {
            case 0://min quality
                destroyEnemyPartsTime = 5f;
                break;
            case 1://normal quality
                destroyEnemyPartsTime = 10f;
                break;
            case 2://max quality
                destroyEnemyPartsTime = 10f;
                break;
        }

        yield return new WaitForSeconds(destroyEnemyPartsTime);

        while (fadeIndicator <= 1f)
		{
			// At 0.3 per second the fade lasts about 3.3 s.
			fadeIndicator += 0.3f * Time.deltaTime;
			foreach (var item in enemyParts) {
				if (item)
					item.material.SetFloat ("_Dissolveamount", fadeIndicator);
			}
			yield return null;
		}
        
		Destroy (this.gameObject);
	}
}
