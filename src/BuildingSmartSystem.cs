using UnityEngine;

/// <summary>
/// Build mode placement: holds the selected trap's ghost on the build floor in front of the
/// player, tells BuildTraps whether the spot is valid, and places the trap there on confirm.
/// </summary>
public class BuildingSmartSystem : MonoBehaviour
{
    // Carries the ghost; BuildTraps rotates it, and placed traps take its position and rotation.
    public GameObject currentBuilding;
    public LayerMask floorLayers;
    public float buildDistance = 2f;
    GameObject ghost;
    GameObject trapPrefab;
    BuildTraps buildTraps;

    void Awake()
    {
        currentBuilding = new GameObject("Current Building");
    }

    void Update()
    {
        if (!buildTraps)
            buildTraps = FindObjectOfType<BuildTraps>();
        if (!buildTraps || !buildTraps.building)
            return;
        Transform player = GameObject.FindGameObjectWithTag("Player").transform;
        RaycastHit hit;
        bool onFloor = Physics.Raycast(player.position + player.forward * buildDistance + Vector3.up * 2, Vector3.down, out hit, 4, floorLayers) && ghost;
        if (onFloor)
            currentBuilding.transform.position = hit.point;
        buildTraps.CanBuild(onFloor);
    }

    public void StartBuild(GameObject ghostPrefab, GameObject prefab)
    {
        StopBuild();
        trapPrefab = prefab;
        ghost = Instantiate(ghostPrefab, currentBuilding.transform);
    }

    public void ConfirmBuild(string name)
    {
        Instantiate(trapPrefab, currentBuilding.transform.position, currentBuilding.transform.rotation);
        BuildingManager.instance.RemoveBuilding(name);
    }

    public void StopBuild()
    {
        Destroy(ghost);
        ghost = null;
    }
}
