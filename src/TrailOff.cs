/*
 * Turns off the sibling TrailRenderer whenever this object becomes enabled.
 */
using UnityEngine;

public class TrailOff : MonoBehaviour {
  private void OnEnable()
  {
    GetComponent<TrailRenderer>().enabled = false;
  }
}
