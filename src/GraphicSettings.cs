/*
 * Fills a graphics options menu from the current screen, quality settings and saved preferences,
 * and applies the chosen values on request. InitGraphicSettings copies each option list into its
 * selector, sets the selector's default index, and calls the selector's Init.
 * GraphicSettingsChanged arms the apply input and shows the apply button. ApplyNewSettings then
 * reads each selector's curValueIndex and writes quality, vsync, resolution and display mode. It
 * also saves three PlayerPrefs keys and finally re-initialises the GraphicManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class GraphicSettings : MonoBehaviour
{
	public Invector.GenericInput applyGraphicSettings = new Invector.GenericInput("A", "Start", "Start");


	bool graphicSettingsChanged;

	public GameObject applyButton;

	public MenuPadSelectorResolution resolutions;

	public MenuPadSelectorGraphics graphicsQualitySelector;

	public List<string> graphicsQualityValue = new List<string>();


	public MenuPadSelectorGraphics displayModeSelector;

	public List<string> displayModeValue = new List<string>();


	public MenuPadSelectorGraphics motionBlurSelector;

	public List<string> motionBlurValue = new List<string>();


	public MenuPadSelectorGraphics antiAliacingSelector;

	public List<string> antiAliacingValue = new List<string>();


	public MenuPadSelectorGraphics VSYNCSelector;

	public List<string> VSYNCValue = new List<string>();


	public void InitGraphicSettings()
	{
		this.InitResolution();

		this.InitGraphicsQuality();

		this.InitDisplayMode();

		this.InitMotionBlur();

		this.InitAntiAliacing();

		this.InitVSYNC();
	}

	void Update()
	{
		// The apply input does nothing until GraphicSettingsChanged has set the flag, and
		// ApplyNewSettings clears it again.
		if (applyGraphicSettings.GetButtonDown() && graphicSettingsChanged)
		{
			this.ApplyNewSettings();
		}
	}

	void InitResolution()
	{
		resolutions.values.Clear ();

		int i = 0;
		for (int a = 0; a < Screen.resolutions.Length; a++) 
		{
			// Resolutions narrower than 1000 px are skipped, and i counts only listed entries, so
			// defaultValue indexes into values. Example: 800x600, 1280x720 and 1920x1080 with
			// 1920x1080 current give two values and defaultValue 1.
			if (Screen.resolutions [a].width < 1000) 
				continue;

			resolutions.values.Add (ResToString(Screen.resolutions [a]));

			if(Screen.currentResolution.width == Screen.resolutions[a].width)
			{
				if(Screen.currentResolution.height == Screen.resolutions[a].height)
				{
					resolutions.defaultValue = i;
				}
			}
			i++;
		}
			
		resolutions.Init ();
	}

	public void SetResolution()
	{
		// Parses the text built by ResToString. For example, "1920 x 1080" splits on 'x' into
		// "1920 " and " 1080", and removing the spaces yields 1920 and 1080.
		string[] res = resolutions.values[resolutions.curValueIndex].Split('x');

		// This always requests fullscreen, but ApplyNewSettings sets Screen.fullScreen from the
		// display mode afterwards.
		Screen.SetResolution (int.Parse(res[0].Replace(" ", string.Empty)), int.Parse(res[1].Replace(" ", string.Empty)), true);
	}

	string ResToString(Resolution res)
	{
		return res.width + " x " + res.height;
	}

	public void GraphicSettingsChanged()
	{
		graphicSettingsChanged = true;
		applyButton.SetActive (true);
	}

	public void ApplyNewSettings()
	{

		// The selector index is used directly as the quality level. InitGraphicsQuality does the
		// same in reverse, so graphicsQualityValue must list levels in QualitySettings order.
		QualitySettings.SetQualityLevel (graphicsQualitySelector.curValueIndex);

		PlayerPrefs.SetInt ("MOTION BLUR",motionBlurSelector.curValueIndex);

		PlayerPrefs.SetInt ("ANTI-ALIACING",antiAliacingSelector.curValueIndex);

		PlayerPrefs.SetInt ("VSYNC",VSYNCSelector.curValueIndex);
		// Only indices 0 and 1 change vSyncCount; any other index is still saved to PlayerPrefs.
		switch (VSYNCSelector.curValueIndex) 
		{
		case 0:
			QualitySettings.vSyncCount = 0;
			break;
		case 1:
			QualitySettings.vSyncCount = 1;
			break;
		default:
			break;
		}

		SetResolution ();

		// This runs after SetResolution, so choosing index 0 makes the display windowed despite
		// the fullscreen flag passed there.
		switch (displayModeSelector.curValueIndex) 
		{
		case 0:
			Screen.fullScreen = false;
			break;
		case 1:
			Screen.fullScreen = true;
			break;	
		default:
			break;
		}

		applyButton.SetActive (false);
		graphicSettingsChanged = false;

		// This call comes last, after every PlayerPrefs key and screen setting above has been
		// written.
		FindObjectOfType<GraphicManager> ().InitGraphicManager ();
	}

	void InitGraphicsQuality()
	{
		graphicsQualitySelector.values.Clear ();
		foreach (string value in  graphicsQualityValue) 
		{
			graphicsQualitySelector.values.Add (value);
		}

		graphicsQualitySelector.defaultValue = QualitySettings.GetQualityLevel();

		graphicsQualitySelector.Init ();

	}

	void InitDisplayMode()
	{
		bool fullScreenOn = true;

		displayModeSelector.values.Clear ();
		foreach (string value in  displayModeValue) 
		{
			displayModeSelector.values.Add (value);
		}

		bool fullScreenMode = Screen.fullScreen;

		// Index 0 means windowed and index 1 means fullscreen.
		if (!fullScreenMode)
		{
			displayModeSelector.defaultValue = 0;	
		}
		else if(fullScreenMode == fullScreenOn)
		{
			displayModeSelector.defaultValue = 1;	
		}

		displayModeSelector.Init ();
	}

	void InitMotionBlur()
	{
		motionBlurSelector.values.Clear ();
		foreach (string value in  motionBlurValue) 
		{
			motionBlurSelector.values.Add (value);
		}

		// Defaults to 1 when the key was never saved. Stored values other than 0 or 1 leave
		// defaultValue as it was.
		int motionBlurOn = PlayerPrefs.GetInt ("MOTION BLUR", 1);
		switch (motionBlurOn)
		{
		case 0:
			motionBlurSelector.defaultValue = 0;	
			break;

		case 1:
			motionBlurSelector.defaultValue = 1;	
			break;

		}

		motionBlurSelector.Init ();
	}

	void InitAntiAliacing()
	{
		antiAliacingSelector.values.Clear ();
		foreach (string value in  antiAliacingValue) 
		{
			antiAliacingSelector.values.Add (value);
		}

		int antiAliacing = PlayerPrefs.GetInt ("ANTI-ALIACING", 1);
		switch (antiAliacing) 
		{
		case 0:
			antiAliacingSelector.defaultValue = 0;	
			break;

		case 1:
			antiAliacingSelector.defaultValue = 1;	
			break;	
		}

		antiAliacingSelector.Init ();
	}

	void InitVSYNC()
	{
		VSYNCSelector.values.Clear ();
		foreach (string value in  VSYNCValue) 
		{
			VSYNCSelector.values.Add (value);
		}

		// Falls back to the current vSyncCount when nothing is saved. A count above 1 leaves
		// defaultValue unchanged.
		int vSync = PlayerPrefs.GetInt ("VSYNC", QualitySettings.vSyncCount);
		switch (vSync) 
		{
		case 0:
			VSYNCSelector.defaultValue = 0;	
			break;

		case 1:
			VSYNCSelector.defaultValue = 1;	
			break;		
		}

		VSYNCSelector.Init ();
	}

	public void Close()
	{
		
		// This only hides the button. graphicSettingsChanged stays set, so the apply input still
		// works until ApplyNewSettings runs.
		applyButton.SetActive (false);

	}
}
