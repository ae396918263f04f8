/*
 * Each accepted melee hit enables the first inactive cut decal in order and asks the root's
 * EnemyEffects to block decals on all parts for a short time.
 */
using UnityEngine;

public class MeleeDamagedEnemyPart : MonoBehaviour {

	public GameObject[] decalCutBody;
	private bool canActivateDecal = true;

	public bool CanActivateDecal
	{
		set {
			canActivateDecal = value;
		}
	}

	// Use this for initialization
	void Start () {
		foreach (var item in decalCutBody) {
			item.SetActive (false);
		}
	}
	
	public void ActivateCutBodyDecal()
	{
		if (!canActivateDecal)
			return;

		transform.root.GetComponent<EnemyEffects>().DecalMeleeDamageControll();
		foreach (var item in decalCutBody) {
			if (!item.activeInHierarchy)
			{
				item.SetActive(true);
				return;
			}
		}
	}
}
