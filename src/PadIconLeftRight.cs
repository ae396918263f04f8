using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Установка иконок управления с учетом опции левша
/// </summary>
public class PadIconLeftRight : MonoBehaviour
{
    //если это ети иконки для левой руки, true
    public bool left_handedIcon;
    private void OnEnable()
    {
     
        InitPadIcon();
    }
    // Start is called before the first frame update
    void Start()
    {
        
      
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// The four branches together cover both preference values, 0 and 1. Any other stored value
    /// leaves the image state unchanged.
    /// </summary>
    public void InitPadIcon()
    {
        //если активна опция левша, но вывод левая рука, то картинка активна
        if(PlayerPrefs.GetInt("LEFT-HANDED", 0) == 1 && left_handedIcon)
        {
            GetComponent<Image>().enabled = true;
        }
        else
       
        //если активна опция левша, но вывод правая рука, то картинка неактивна
        if (PlayerPrefs.GetInt("LEFT-HANDED", 0) == 1&&!left_handedIcon)
        {
            GetComponent<Image>().enabled = false;
        }
        else
        //если неактивна опция левша, но вывод правая рука, то картинка активна
        if (PlayerPrefs.GetInt("LEFT-HANDED", 0) == 0 &&!left_handedIcon)
        {
            GetComponent<Image>().enabled = true;
        }
        else

        //если неактивна опция левша, но вывод левая рука, то картинка неактивна
        if (PlayerPrefs.GetInt("LEFT-HANDED", 0) == 0 && left_handedIcon)
        {
            GetComponent<Image>().enabled = false;
        }
    }
}
