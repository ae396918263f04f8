/*
 * Base class for shop items that show an info window while the player is inside their trigger and
 * call Buy when Use is pressed there. Subclasses fill the window in InitInfoWindow and carry out
 * the purchase in Buy, where CanBuy checks both the trigger flag and the player's cash.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Invector;

public abstract class StoreItem : MonoBehaviour {
    public int price;
    public Text titleUI;
    public Text priceUI;
	public string title = string.Empty;
    public GameObject infoItemWindow;
    [HideInInspector]
    public bool playerCanBuy;
    public GenericInput buyItemButton = new GenericInput("E", "A", "A");
    public GameObject messagePrefab;

    public AudioClip buySound;
    public AudioClip emptyCashSound;
    public AudioSource audioSource;

    void OnTriggerEnter(Collider player) {
        if (player.tag == "Player") {
            playerCanBuy = true;
            infoItemWindow.SetActive(true);
            // Killing any running fade-out stops its completion from hiding the window that was
            // just reopened.
            infoItemWindow.GetComponent<CanvasGroup>().DOKill();
            infoItemWindow.GetComponent<CanvasGroup>().DOFade(1f, 0.1f);
            InitInfoWindow();
        }
    }

    void OnTriggerExit(Collider player) {
        if (player.tag == "Player") {
            playerCanBuy = false;
            // The window is only deactivated by FadeValue0 once the fade-out completes.
            infoItemWindow.GetComponent<CanvasGroup>().DOFade(0f, 0.1f).OnComplete(FadeValue0);;
        }
    }

    public bool CanBuy() {

        // Needs both conditions: inside the trigger and cash at least equal to price, so cash
        // exactly equal to price is enough.
        if(playerCanBuy && (int)PlayerData.instance.cash >= price)
        {
            return true;
        }

        return false;
    }

    void FadeValue0() {

        infoItemWindow.SetActive(false);
    }

    public void ResetInfoWindow() {
        InitInfoWindow();
    }

    public abstract void Buy();

    public abstract void InitInfoWindow();

    void Update() {
        // Buy runs on every press inside the trigger; the cash check is left to the subclass's
        // Buy.
        if (PlayerActions._playerActions.Use.WasPressed && playerCanBuy) {
            Buy();
        }
    }
}
