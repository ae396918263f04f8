/*
 * Rolls a loot drop when Spawn is called. A percentage check decides whether anything drops, then
 * a weighted pick chooses from the bullet list or the other list, and the chosen prefab is placed
 * one unit above this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnDropObject : MonoBehaviour
{
	public enum DropObjectType { Bullet, Other }
	public DropObjectType dropObjectType;
	public float dropPercentage = 10f;
	public List<DropObjectBullet> dropBullets = new List<DropObjectBullet> ();
	public List<DropObjectOther> dropOther = new List<DropObjectOther> ();

	// Use this for initialization
	void Start ()
	{

	}

	public int GetRandomBulletDrop ()
	{
		//removing bullets id that we didn't bought
		foreach (var weapon in WeaponsManager.instance.weapons) {
			// Bullet entries for weapons that are not bought are removed from dropBullets itself,
			// so they stay gone on later calls.
			DropObjectBullet dropObji = dropBullets.Find (x => x.ammoId == weapon.ammoId);

			if (dropObji != null && !weapon.bought)
				dropBullets.Remove (dropObji);
		}

		if (dropBullets.Count == 0)
			return 1000;

		int totalWeight = 0;
		for (int i = 0; i < dropBullets.Count; i++) {
			totalWeight += dropBullets[i].weight;
		}

		// With weights 3 and 1, pick is 0–3: values 0–2 return index 0 and 3 returns index 1.
		int pick = Random.Range(0, totalWeight);
		int overWeight = 0;
		for (int i = 0; i < dropBullets.Count; i++) {
			
			overWeight += dropBullets[i].weight;
			if (pick < overWeight) {
				
				return i;
			}

		}

		return 0;
	}

	public int GetRandomOtherDrop ()
	{
		int totalWeight = 0;
		for (int i = 0; i < dropOther.Count; i++) {
			totalWeight += dropOther[i].weight;
		}

		int pick = Random.Range(0, totalWeight);
		int overWeight = 0;
		for (int i = 0; i < dropOther.Count; i++) {

			overWeight += dropOther[i].weight;
			if (pick < overWeight) {

				return i;
			}

		}

		return 0;
	}

	public void Spawn ()
	{
		Skill skill = SkillManager.instance.skills.Find (x => x.skillName == "LOOT");
		if (skill != null) {
			dropPercentage = 25f;
		}

		// Random.Range gives 0–999. At 10% the drop happens when the roll is 100 or less, 101 of
		// 1000 rolls; the LOOT skill raises the chance to 25%.
		if (Random.Range (0, 1000) > (1000 * (dropPercentage / 100f)))
			return;


		
		switch (dropObjectType) {
		case DropObjectType.Bullet:

			int bulletId = GetRandomBulletDrop ();
			if (bulletId != 1000)
				Instantiate (dropBullets[bulletId].prefab, new Vector3 (transform.position.x, transform.position.y + 1f, transform.position.z), Quaternion.identity);
			break;

		case DropObjectType.Other:

			int itemOther = GetRandomOtherDrop ();
			Skill armorSkill = SkillManager.instance.skills.Find (x => x.skillName == "ARMOR");
			// Armor drops only when the ARMOR skill is listed; a skipped pick spawns nothing in
			// its place.
			if (armorSkill == null && dropOther[itemOther].prefab.name == "Armor")
				return;

			//do not spit cash in infinite level
			if (LoadLevel.levelNameStatic == "Zombie Scene Infinite" && dropOther[itemOther].prefab.name.Contains("cash"))
				return;

			Debug.Log("dropOther[itemOther].prefab.name = " + dropOther[itemOther].prefab.name);

			Instantiate (dropOther[itemOther].prefab, new Vector3 (transform.position.x, transform.position.y + 1f, transform.position.z), Quaternion.identity);
			break;
		}
	}


}
