/*
 * Settings tab for quality level, screen resolution and fullscreen. The constructor registers
 * defaults, and init rebuilds the two ComboBox lists from Screen.resolutions and
 * QualitySettings.names and selects the saved entries. drawContent lays out three columns and
 * writes the current choices to the launcher config on every draw, which is why exit has nothing
 * to do. This class only stores the values; it calls no Screen or QualitySettings setter.
 */
using UnityEngine;

public class TabVideo:ITab
{
	//Tab name
	private string name = "Video";

	//content settings
	private int labelColomnSize = 220;
	private int elementHeight = 30;
	private int elementWidth = 150;
	private int elementSpacing = 15;
	private int borderSpacingX = 80;
	private int borderSpacingY = 50;
	/// <summary>
	/// Pushes the toggle down so it sits at y 50 + 30 + 15 + 5 = 100, while the combo boxes start
	/// at 95.
	/// </summary>
	private int toggleOffsetY = 5;
	private int toggleHeight = 20;
	private int toggleWidth = 20;

	//save data container
	private ALauncher myLauncher;
	private int qualitySetting;
	/// <summary>
	/// Defaults to the current resolution at construction time, which is registered as the fallback
	/// config.
	/// </summary>
	private int screenWidth = Screen.currentResolution.width;
	private int screenHeight = Screen.currentResolution.height;
	private int resolutionID;
	private bool fullScreen = true;

	//combo-boxes
	private GUIContent[] comboBoxListResolution;
	private ComboBox comboBoxResolution;
	
	private GUIContent[] comboBoxListQuality;
	private ComboBox comboBoxQuality;

	public TabVideo (ALauncher inLauncher)
	{

		myLauncher = inLauncher;

		// qualitySetting is still 0 here, so the default is the first entry of
		// QualitySettings.names.
		myLauncher.addConfigValue<int>("obdalor_qualitySetting", qualitySetting);
		myLauncher.addConfigValue<int>("obdalor_screenWidth", screenWidth);
		myLauncher.addConfigValue<int>("obdalor_screenHeight", screenHeight);
		myLauncher.addConfigValue<bool>("obdalor_fullscreen", fullScreen);

	}

	public void init ()
	{

		qualitySetting = myLauncher.getConfigValue<int>("obdalor_qualitySetting");
		fullScreen = myLauncher.getConfigValue<bool>("obdalor_fullscreen");

		//find resolution id
		for(int i = 0; i < Screen.resolutions.Length;i++){
			if(Screen.resolutions[i].width.Equals(myLauncher.getConfigValue<int>("obdalor_screenWidth"))){
				if(Screen.resolutions[i].height.Equals(myLauncher.getConfigValue<int>("obdalor_screenHeight"))){
					resolutionID = i;
					break;
				}
			}
		}

		//Resolution
		comboBoxListResolution = new GUIContent[Screen.resolutions.Length];
		for(int i = 0; i < Screen.resolutions.Length;i++){
			comboBoxListResolution[i] = new GUIContent(Screen.resolutions[i].width+" x "+Screen.resolutions[i].height);
		}

		// The boxes start with an empty rect; drawContent positions them on each draw before Show.
		comboBoxResolution = new ComboBox(new Rect(0, 0, 0, 0), comboBoxListResolution[resolutionID],comboBoxListResolution, "button", "box", myLauncher.getSkin().GetStyle("comboBox")); 
		comboBoxResolution.setSelection(resolutionID);


		//Quality
		comboBoxListQuality = new GUIContent[QualitySettings.names.Length];
		for(int i= 0; i<QualitySettings.names.Length;i++){
			comboBoxListQuality[i] = new GUIContent(QualitySettings.names[i]);
		}
		
		// The saved quality index is used directly as an array index, so it must be below the
		// number of quality levels.
		comboBoxQuality = new ComboBox(new Rect(0, 0, 0, 0), comboBoxListQuality[qualitySetting], comboBoxListQuality, "button", "box", myLauncher.getSkin().GetStyle("comboBox")); 
		comboBoxQuality.setSelection(qualitySetting);

	}

	public void exit ()
	{
		//nothing to do here
	}

	public void drawContent (Rect inPos)
	{

		//Draw graphics for content
		GUILayout.BeginArea (inPos);

		//Labels
		GUI.Label (new Rect (borderSpacingX, 
		                     borderSpacingY, 
		                     elementWidth, 
		                     elementHeight), "Quality", "label_big");
		// Labels are drawn inside the layout area, so their coordinates are relative to inPos.
		GUI.Label (new Rect (borderSpacingX + labelColomnSize, 
		                     borderSpacingY, 
		                     elementWidth, 
		                     elementHeight), "Resolution", "label_big");
		GUI.Label (new Rect (borderSpacingX + 2* labelColomnSize, 
		                     borderSpacingY, 
		                     elementWidth, 
		                     elementHeight), "Fullscreen", "label_big");

		//Toggle
		fullScreen = GUI.Toggle (new Rect (borderSpacingX + 2* labelColomnSize, 
		                                   borderSpacingY + elementHeight + elementSpacing + toggleOffsetY, 
		                                   toggleWidth, 
		                                   toggleHeight), 
		                         fullScreen, 
		                         string.Empty);

		GUILayout.EndArea ();

		//ComboBoxes
		comboBoxQuality.setPosition (new Rect (borderSpacingX + inPos.x,
		                                                   borderSpacingY + elementHeight + elementSpacing + inPos.y,
		                                                   elementWidth,
		                                                   elementHeight)); 
		comboBoxResolution.setPosition (new Rect (borderSpacingX + labelColomnSize + inPos.x,
		                                                      borderSpacingY + elementHeight + elementSpacing + inPos.y,
		                                                      elementWidth,
		                                                      elementHeight));

		//Draw comboBoxes
		comboBoxQuality.Show();
		comboBoxResolution.Show();
		
		//update config Data
		updateConfigData ();
	}

	public void drawTitle (Rect inPos, bool inActive)
	{
		//draw tab-button, active if tab is active
		if (inActive) {
			if (GUI.Button (inPos, name, "tab_activ")) {
				myLauncher.setActiveTab (this);
			}
		} else {
			if (GUI.Button (inPos, name)) {
				myLauncher.setActiveTab (this);
			}
		}
	}

	//update Launcher config data
	private void updateConfigData(){
		myLauncher.setConfigValue<int>("obdalor_qualitySetting" , comboBoxQuality.SelectedItemIndex);
		// The combo box index maps back into Screen.resolutions, the same list the box was built
		// from in init.
		myLauncher.setConfigValue<int>("obdalor_screenWidth" , Screen.resolutions[comboBoxResolution.SelectedItemIndex].width);
		myLauncher.setConfigValue<int>("obdalor_screenHeight" , Screen.resolutions[comboBoxResolution.SelectedItemIndex].height);
		myLauncher.setConfigValue<bool>("obdalor_fullscreen" , fullScreen);
	}
}
