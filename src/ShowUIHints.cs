/*
 * Runs a paged tutorial unless the PlayerPrefs key named by nameTutorial is set or the wave is
 * past 1. When it starts, it blocks the circular and main menus, waits delayToShowHint, calls
 * Pause.ActivatePauseStatic(true) and shows the first page. Each switchHint press while a page is
 * shown advances one page. Past the last page it unblocks the menus, stores "Yes" under the key,
 * and 0.4 s later re-enables the wave controller and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Invector;

[System.Serializable]
public class UIHitn
{
	public List<GameObject> hint = new List<GameObject> ();
}
public class ShowUIHints : MonoBehaviour 
{
	public bool showHintOnStart;
	private int currentHint;
	private bool hintShown;
	public AudioSource audioSource;
	public AudioSource musicHint;
	public OpenMainMenu openMainMenu;
	public WaveController waveController;
	public List<UIHitn> hints = new List<UIHitn> ();
	public float delayToShowHint = 1f;
	public string nameTutorial =  string.Empty;
	public GenericInput switchHint = new GenericInput ("A", "A", "A");

	void Start () 
	{
		// Any stored value other than "No" counts as already seen, and a missing key reads as
		// "No".
		if (PlayerPrefs.GetString (nameTutorial, "No") != "No" || (waveController && (int)waveController.currentWave > 1)) 
		{
			Destroy (this.gameObject);
		} 
		else if (showHintOnStart) 
		{
			if (musicHint) {
				musicHint.Play ();
			}
			if (waveController) {
				// The wave controller stays off for the whole tutorial and is turned back on only
				// in DestroyTutorial.
				waveController.enabled = false;
			}
			StartCoroutine (showHitnWithDelay (currentHint));
		}
	}

	void Update () 
	{
		if (switchHint.GetButtonDown() && hintShown)
		{
			currentHint++;
			if (currentHint < hints.Count) 
			{
				ShowHint (currentHint);
			} 
			else 
			{
				CloseHintsMenu ();
			}
		}
	}

	IEnumerator showHitnWithDelay (int hintIndex)
	{
		OpenCircularMenu[] openCircularMenu = FindObjectsOfType<OpenCircularMenu> (); 
		foreach (OpenCircularMenu open in openCircularMenu) 
		{
			open.blockMenu = true;
		}
		openMainMenu.canOpenMainMenu = false;
		yield return new WaitForSeconds (delayToShowHint);
		Pause.ActivatePauseStatic (true);
		ShowHint (hintIndex);
	}

	public void ShowHint (int hintIndex)
	{
		audioSource.Play ();
		// Every page is hidden first, so only the requested page's objects are visible.
		DisableAllHints ();
		foreach (GameObject hint in hints[hintIndex].hint) 
		{
			hint.SetActive (true);
		}
		hintShown = true;
	}

	void CloseHintsMenu ()
	{
		DisableAllHints ();
		hintShown = false;
		Pause.ActivatePauseStatic (false);
		openMainMenu.canOpenMainMenu = true;
		audioSource.Play ();
		OpenCircularMenu[] openCircularMenu = FindObjectsOfType<OpenCircularMenu> (); 
		foreach (OpenCircularMenu open in openCircularMenu) 
		{
			open.blockMenu = false;
		}
		PlayerPrefs.SetString (nameTutorial, "Yes");
		StartCoroutine (DestroyTutorial ());
	}

	IEnumerator DestroyTutorial()
	{
		yield return new WaitForSeconds (0.4f);
		if (waveController) {
			waveController.enabled = true;
		}
		Destroy (this.gameObject);
	}
	private void DisableAllHints ()
	{
		foreach (UIHitn hitns in hints) {
			for (int i = 0; i < hitns.hint.Count; i++) {
				hitns.hint [i].SetActive (false);
			}
		}
	}
}
