/*
 * Pressing H swaps this object for prefaPartZombie, which takes this object's world scale and is
 * activated; every child with a matching name copies the pose of its counterpart here, and this
 * object is then hidden.
 */
using UnityEngine;

public class DublicateObject : MonoBehaviour {

	public GameObject prefaPartZombie;

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.H))
		{
			prefaPartZombie.transform.localScale = this.transform.lossyScale;
			prefaPartZombie.SetActive(true);
			foreach (var item in this.transform.GetComponentsInChildren<Transform>()) {
				foreach (var item2 in prefaPartZombie.transform.GetComponentsInChildren<Transform>()) {
					if (item.name == item2.name)
					{
						item2.transform.position = item.transform.position;
						item2.transform.rotation = item.transform.rotation;
					}
				}
			}
			this.gameObject.SetActive(false);
		}
	}
}
