/*
 * Detaches trail and explosion from their parent, removes the light, lets the trail self-destroy,
 * and activates the explosion.
 */
using Invector.CharacterController;
using UnityEngine;

public class RPGExplosion : MonoBehaviour
{
  public GameObject trail;
  public GameObject light;

  public void Explosion()
  {
    Destroy(light);
    trail.transform.parent = null;
    trail.GetComponent<vDestroyGameObject>().enabled = true;
    transform.parent = null;
    gameObject.SetActive(true);
  }
}
