/*
 * Forces an immediate layout rebuild of its own RectTransform each time it is enabled, and on
 * demand through RebuildLayoutGroup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResetLayoutGroup : MonoBehaviour
{
    void OnEnable()
    {
        RebuildLayoutGroup();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void RebuildLayoutGroup()
    {
        LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());
    }
}
