/*
 * A result-screen tab. ActivateTab and DeactivateTab swap the tab's sprite and text colour and
 * show or hide its content, and activation also refreshes each ResultParamField. On the first
 * activation only, it builds one row per weapon statistic whose name appears in the weapons list,
 * alternating rows between two columns. Highlighted recolours the label only while the tab is
 * inactive.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pairs a weapon name with the sprite shown in its row. The name is matched against
/// WeaponStatistics.nameWeapon and also used as a translation key.
/// </summary>
[System.Serializable]
public class WeaponResult
{
    public string weaponName;
    public Sprite weaponImage;
}

public class ResultTabController : MonoBehaviour
{
    public Color activeColor;
    public Color inactiveColor;
    public Sprite activeImage;
    public Sprite inactiveImage;
    public Text text;
    public Image tabBackground;
    public GameObject content;

    public GameObject leftColumn;
    public GameObject rightColumn;

    public GameObject weaponPrefabUI;
    public GameObject trapPrefabUI;
    public GameObject barricadePrefabUI;

    public List<WeaponResult> weapons = new List<WeaponResult>();
    [HideInInspector]
    public bool activated;

    bool inited;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ActivateTab()
    {
        activated = true;
        tabBackground.overrideSprite = activeImage;
        text.color = activeColor;
        content.SetActive(true);
        foreach (ResultParamField field in content.GetComponentsInChildren<ResultParamField>())
        {
            field.SetParamField();
        }

        // Rows are built once. inited stays true after DeactivateTab, so later activations only
        // refresh the fields and never duplicate rows.
        if (inited) return;
        inited = true;
        int sortIndex = 0;
        foreach (WeaponStatistics statistics in GameStatistics.instance.weaponStatistics)
        {
            foreach (WeaponResult result in weapons)
            {
                // A statistic with no matching entry gets no row, and a name listed twice in
                // weapons gets two rows.
                if(statistics.nameWeapon == result.weaponName)
                {
                    GameObject go;
                    // When weaponPrefabUI is set, every row uses it and no amount is written.
                    // Otherwise "Barricade" gets the barricade prefab, any other name gets the
                    // trap prefab, and the amount is filled in.
                    if (weaponPrefabUI)
                    {
                        go = Instantiate(weaponPrefabUI);
                    }
                    else
                    {
                        if (statistics.nameWeapon == "Barricade")
                        {
                            go = Instantiate(barricadePrefabUI);
                        }
                        else
                        {
                            go = Instantiate(trapPrefabUI);
                        }
                        go.GetComponent<ResultWeaponItem>().amoutUI.text = statistics.amount.ToString();
                    }
                    
                    go.GetComponent<ResultWeaponItem>().imageUI.overrideSprite = result.weaponImage;
                    go.GetComponent<ResultWeaponItem>().titleUi.text = Lean.Localization.LeanLocalization.GetTranslationText(result.weaponName).ToUpper();
                    go.GetComponent<ResultWeaponItem>().zombieKilledUI.text = statistics.zombieKilled.ToString();
                    go.GetComponent<ResultWeaponItem>().survivalScoreUi.text = statistics.survivalScore.ToString();
                    // Rows alternate in weaponStatistics order: first left, second right, third
                    // left. Passing false keeps the prefab's local layout instead of its world
                    // position.
                    if (sortIndex == 0)
                    {
                        go.transform.SetParent(leftColumn.transform, false);
                        sortIndex = 1;
                    }
                    else
                    {
                        go.transform.SetParent(rightColumn.transform, false);
                        sortIndex = 0;
                    }
                }
            }
        }
    }

    public void DeactivateTab()
    {
        content.SetActive(false);
        activated = false;
        tabBackground.overrideSprite = inactiveImage;
        text.color = inactiveColor;
    }

    public void Highlighted(bool _highlighted)
    {
        if (activated) return;
        if (_highlighted)
        {
            text.color = activeColor;
        }
        else
        {
            text.color = inactiveColor;
        }
    }
}
