using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spawns a blood decal where this particle system's particles hit something. The component must
/// sit on the ParticleSystem to receive these collisions.
/// </summary>
public class SpawnBloodDecal : MonoBehaviour
{
    public bool randomScale;
    public List<GameObject> bloodDecals = new List<GameObject>(); //Set of objects to decals, you can add any object
    List<ParticleCollisionEvent> collisionEvents;          //Set of Collider that needed particle
    public float minScale = 1f;
    public float maxScale = 2f;
    public int spawnFrequency;
    private int countDecals;

    void Start()
    {                                     //Run to Play
        collisionEvents = new List<ParticleCollisionEvent>(); //A base for collider object
    }

    /// <summary>
    /// With spawnFrequency set to N, N collisions are skipped before one spawns. For example, 3
    /// gives a decal on every fourth hit.
    /// </summary>
    void OnParticleCollision(GameObject other)
    {    										 //Launch Event for Particle System, you must you Component on the Particle System
        if (spawnFrequency != 0) {			//Spawn on x collisions 
            if (countDecals != spawnFrequency) {
                countDecals++;
                return;
            } else {
                countDecals = 0;
            }
        }

        // Only the first collision event for the hit object is used below.
        GetComponent<ParticleSystem>().GetCollisionEvents(other, collisionEvents); // Get collider for the select particle

        // Hits on the player leave no decal.
        if (collisionEvents [0].colliderComponent.gameObject.tag == "Player") {
            return;
        }
        GameObject projector = bloodDecals[Random.Range(0, bloodDecals.Count)];
        GameObject go = Instantiate (projector, collisionEvents [0].intersection, projector.transform.rotation);
        if (randomScale) {
            float value = UnityEngine.Random.Range(minScale,maxScale);
            go.transform.localScale = new Vector3(value, go.transform.localScale.y, value);
        }
        // Turns the decal's up axis to face along the surface normal.
        go.transform.rotation = Quaternion.FromToRotation(go.transform.up, collisionEvents[0].normal) * go.transform.rotation;
        go.GetComponent<ThreeEyedGames.Decal>().LimitTo = collisionEvents[0].colliderComponent.gameObject;
        // Parenting makes the decal follow the hit object, and LimitTo keeps the decal drawn on
        // that object only.
        go.transform.parent = collisionEvents [0].colliderComponent.gameObject.transform;
        // A zero rotation means the surface faces straight up. A random yaw there keeps repeated
        // floor splats from looking identical.
        if (go.transform.rotation.x == 0 && go.transform.rotation.y == 0 && go.transform.rotation.z == 0) {
            go.transform.eulerAngles = new Vector3 (0,UnityEngine.Random.Range (0, 360),0);
        }
        // A spawnFrequency of 0 means a single decal, after which this component removes itself.
        if (spawnFrequency == 0) {
            Destroy(this);
        }
    }
}
