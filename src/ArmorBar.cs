using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the armor as a fill amount and as a whole percent.
/// </summary>
public class ArmorBar : MonoBehaviour
{

    private Armor armor;
    public Text armorValue;
    public Image fullArmorImage;
    // Start is called before the first frame update
    void Start()
    {
        armor = GameObject.FindGameObjectWithTag("Player").GetComponent<Armor>();
    }

    // Update is called once per frame
    void Update()
    {
        
            fullArmorImage.fillAmount = (float)armor.currentArmor / (float)armor.maxArmor;
            // The percent is truncated; for example, 37 of 50 gives 74.
            armorValue.text = ((int)(((float)armor.currentArmor / (float)armor.maxArmor)*100)).ToString();
        

        
        
    }
}
