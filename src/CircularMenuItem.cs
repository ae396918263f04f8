/*
 * Abstract base for circular-menu slots. It holds the sprites and the amount label, and subclasses
 * supply Init and ActivateButton. OnEnable is public so CircularMenu can call it before Init.
 * HighlightItem goes through the menu so that availability is checked there.
 */
using UnityEngine;
using UnityEngine.UI;
using Invector.ItemManager;

public abstract class CircularMenuItem : MonoBehaviour
{
	public string nameItem;
	[HideInInspector]
	public Image backgroundImage;
	public Sprite normalSprite;
	public Sprite highlightedSprite;
	public Sprite emptySprite;
	public Text amountUI;
	[HideInInspector]
	public int amount;

	protected CircularMenu circularMenu;

	[HideInInspector]
	public bool blocked = true;
	[HideInInspector]
	public bool isAvailable = true;


	public abstract void Init(CircularMenu _circularMenu);

	public abstract void ActivateButton(bool needCloseMenu = true);
	
	public void OnEnable()
	{
		if (!backgroundImage) {
			backgroundImage = GetComponent<Image> ();
		}
	}

	public void HighlightItem()
	{
		circularMenu.HighlightCurMenu (this);
	}
}
