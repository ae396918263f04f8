/*
 * Drives grid selection over rows of TableMenuItems. Axis inputs move the current row or column,
 * highlight the target cell and call SelectItem. SelectItem deselects all cells, selects the
 * current one, fires OnSelect and plays the select sound. DeselectAllItems also writes each item's
 * row, col and tableMenu back-reference, which items need before handling pointer events.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

[System.Serializable]
public class TableMenuRow 
{
	public List<TableMenuItem> items = new List<TableMenuItem>();

}

public class TableMenu : MonoBehaviour 
{

	public Invector.GenericInput changeRowButton = new Invector.GenericInput("B", "Start", "Start");
	public Invector.GenericInput changeItemButton = new Invector.GenericInput("B", "Start", "Start");

	public List<TableMenuRow> rows = new List<TableMenuRow>();

	[HideInInspector]
	public int currentItem;
	[HideInInspector]
	public int currentRow;

	public AudioSource audioSource;
	public AudioClip selectSound;


	public bool resetItemsOnStart;

	public UnityEvent OnSelect;


	void OnEnable()
	{
		if (resetItemsOnStart) 
		{
			ResetAllItems ();
		}
	}

	public void ResetAllItems()
	{
		// Selects cell (0,0), so at least one row with one item must exist.
		this.DeselectAllItems (true);
		currentItem = 0;
		currentRow = 0;
		SelectItem ();
	}

	public void DeselectAllItems(bool deSelect)
	{
		for (int i = 0; i < rows.Count; i++) 
		{
			for (int a = 0; a < rows [i].items.Count; a++) 
			{
				rows [i].items [a].row = i;
				rows [i].items [a].col = a;
				rows [i].items [a].tableMenu = this;

				if (deSelect)
					rows [i].items [a].DeSelect ();

				if (!rows [i].items [a].selected) 
				{
					rows [i].items [a].HideHighlight ();	
				}
			}
		}

	}

	void Update()
	{

		// A positive row axis moves to the lower row index and a negative one to the higher index.
		if (changeRowButton.GetAxisButtonDown (1)) 
		{
			UpRow ();
		}
		else if (changeRowButton.GetAxisButtonDown (-1)) 
		{
			DownRow ();
		}

		// A positive item axis calls PrevItem, which raises the column index. A negative axis
		// calls NextItem, which lowers it.
		if (changeItemButton.GetAxisButtonDown(1))
		{
			PrevItem ();
		}
		else if (changeItemButton.GetAxisButtonDown(-1))
		{
			NextItem ();
		}


	}

	public void UpRow()
	{
		// Each move first fades the highlights on unselected cells without deselecting them. At
		// the grid edge it returns without reselecting.
		this.DeselectAllItems (false);
		if (currentRow > 0)
			currentRow--;
		else return;

		// Keeps currentItem when changing row, or takes the last item of a shorter row.
		currentItem = Mathf.Min (currentItem, rows [currentRow].items.Count - 1);
		if(!rows[currentRow].items[currentItem].selected)
		rows [currentRow].items [currentItem].Highlight ();
		SelectItem ();
	}

	public void DownRow()
	{
		this.DeselectAllItems (false);
		if (currentRow < rows.Count-1)
			currentRow++;
		else return;
		// For example, column 4 moving into a row of 3 items clamps to column 2.
		currentItem = Mathf.Min (currentItem, rows [currentRow].items.Count - 1);
		if(!rows[currentRow].items[currentItem].selected)
		rows [currentRow].items [currentItem].Highlight ();
		SelectItem ();
	}

	void NextItem()
	{
		this.DeselectAllItems (false);
		if (currentItem > 0)
			currentItem--;
		else return;
		if(!rows[currentRow].items[currentItem].selected)
		rows [currentRow].items [currentItem].Highlight ();
		SelectItem ();
	}

	void PrevItem()
	{
		this.DeselectAllItems (false);
		if (currentItem < rows[currentRow].items.Count-1)
			currentItem++;
		else return;
		if(!rows[currentRow].items[currentItem].selected)
		rows [currentRow].items [currentItem].Highlight ();
		SelectItem ();
	}

	public void SetItem()
	{

	}

	public void SelectItem()
	{
		// Clearing every cell first leaves exactly one selected cell after Select.
		this.DeselectAllItems (true);
		rows [currentRow].items [currentItem].Select ();

		OnSelect.Invoke ();
		this.PlaySelectSound();
	}

	public void PlaySelectSound()
	{
		// Stopping first restarts the clip when selections come in quick succession.
		audioSource.Stop ();
		audioSource.clip = selectSound;
		audioSource.Play ();
	}

	public void UpgradeSkill()
	{

	}

}
