/*
 * Redirects any AI enemy staying in the trigger to this fence's target, every physics step.
 */
using Invector;
using UnityEngine;

public class Fence : MonoBehaviour {
  public Transform target;

  private void OnTriggerStay(Collider collider)
  {
    if(collider.GetComponent<v_AIController>())
    {
      collider.GetComponent<v_AIController>().target = target;
    }
  }
}
