/*
 * One cell of a TableMenu grid. highlightImage marks hover or navigation, and selectedImage marks
 * selection; both fade via DOTween over 0.1 seconds. Clicking an unselected cell points the
 * table's current row and column at it and selects it through the table. Hovering clears other
 * highlights and highlights this one.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;

public class TableMenuItem : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler
{
	[HideInInspector]
	public bool selected;

	public Image selectedImage;
	public Image highlightImage;

	[HideInInspector]
	public int row;
	[HideInInspector]
	public int col;

	[HideInInspector]
	public TableMenu tableMenu;


	void Start()
	{
	}

	void Update()
	{
	}

	public void Highlight()
	{
		highlightImage.DOFade (1, 0.1f);
	}

	public void HideHighlight()
	{
		highlightImage.DOFade (0, 0.1f);
	}

	public void Select()
	{
		selectedImage.DOFade (1, 0.1f);
		selected = true;
	}

	public void DeSelect()
	{
		selectedImage.DOFade (0, 0.1f);
		this.HideHighlight ();
		selected = false;
	}



	public void OnPointerClick (PointerEventData e)
	{
		if (!selected) 
		{
			tableMenu.currentItem = col;
			tableMenu.currentRow = row;
			tableMenu.SelectItem ();
		}
	}

	public void OnPointerEnter (PointerEventData eventData)
	{
		tableMenu.DeselectAllItems (false);
		this.Highlight ();
	}
}
