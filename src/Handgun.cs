/*
 * An empty component: Start and Update hold no code, so attaching it adds no behaviour.
 */
using UnityEngine;

public class Handgun : MonoBehaviour {

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
}
