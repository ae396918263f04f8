using Invector;
using UnityEngine;

/// <summary>
/// Each frame casts a 2-unit ray forward from 1 unit above the player against masksBuilding and
/// logs whatever collider it hits.
/// </summary>
public class RemoveTrap : MonoBehaviour
{
	public LayerMask masksBuilding;										// layer ловушек
	Transform player;													// Трансформ игрока
    public GenericInput removeTrap = new GenericInput("B", "Start", "Start");  // Кнопка

	void OnEnable()
	{
		// Needs an object tagged "Player" when enabled.
		player = GameObject.FindGameObjectWithTag("Player").transform;
	}
	void Update()
	{
		// create a forward vector as ray direction
		Vector3 fwd = player.transform.TransformDirection(Vector3.forward);
		// create a raycast and hit information
		RaycastHit hit;
		// show the raycast ray in the scene view. not necessary
		Debug.DrawRay(new Vector3(player.transform.position.x, player.transform.position.y + 1, player.transform.position.z), fwd, Color.green, 0.1f);
		// if the raycast hit something
		if (Physics.Raycast(new Vector3(player.transform.position.x, player.transform.position.y + 1, player.transform.position.z), fwd, out hit, 2, masksBuilding))
		{
			            
			print(hit.collider.name);
		}
	}
}
