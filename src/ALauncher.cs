using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class ALauncher : MonoBehaviour
{

	public GUISkin guiSkin;
	public Texture2D background;

	//ScreenSettings
	//minimum 800x600
	private int screenWidth = 800;
	private int screenHeight = 600;
	//Tab Size
	private int headerHeight = 100;
	private int footerHeight = 60;
	//Size Of Buttons
	private int buttonSizeX = 100;
	private int buttonSizeY = 40;
	//Spacing between Elements
	private int generalSpacing = 10;
	//make tab-box overlay the content box
	private int tabOffsetY = 3;
	//show as Fullscreen
	private bool fullscreen = false;
	//the content-area
	private Rect contentRect;
	//List of added tabs
	protected List<ITab> tabs = new List<ITab> ();
	//HashTable for config values.
	protected Hashtable configData = new Hashtable ();
	//current active tab
	private ITab activeTab;

	public abstract void createTabs ();

	public abstract void play ();

	public abstract void save ();

	public abstract void load ();

//------------------------------------
//UNITY EVENTS
//------------------------------------

	public void Awake ()
	{
		//Instantiate Screensize and Position;
		Screen.SetResolution (screenWidth, screenHeight, fullscreen);

	}

	public void Start ()
	{
		createTabs ();
		load ();
		initTabs ();

		//define content area
		contentRect = new Rect (0, headerHeight, screenWidth, screenHeight - footerHeight - headerHeight);

	}

	public void Update ()
	{
	}

	public void OnGUI ()
	{
		//draw GUI
		//---------------

		//override skin
		if (guiSkin != null) {
			GUI.skin = guiSkin;
		}

		//draw background
		GUI.DrawTexture (new Rect (0, 0, screenWidth, screenHeight), background);

		//draw tabs
		for (int i = 0; i < tabs.Count; i++) {

			if (tabs [i].Equals (activeTab)) {
				tabs [i].drawTitle (new Rect (15 + generalSpacing + i * (buttonSizeX + generalSpacing), 
				                              headerHeight - buttonSizeY + tabOffsetY, 
				                              buttonSizeX, 
				                              buttonSizeY), true);
			} else {
				tabs [i].drawTitle (new Rect (15 + generalSpacing + i * (buttonSizeX + generalSpacing),
				                              headerHeight - buttonSizeY + tabOffsetY, 
				                              buttonSizeX, 
				                              buttonSizeY), false);
			}
		}

		//draw content of active tab
		foreach (ITab t in tabs) {
			if (t.Equals (activeTab)) {
				t.drawContent (contentRect);
			}
		}

		//exit button
		if (GUI.Button (new Rect (screenWidth - generalSpacing - 2 * buttonSizeX - 15, screenHeight - buttonSizeY - generalSpacing, buttonSizeX, buttonSizeY), "Save & Exit")) {
			exitTabs();
			save ();
			exitLauncher ();
		}

		//play button
		if (GUI.Button (new Rect (screenWidth - buttonSizeX - 15, screenHeight - buttonSizeY - generalSpacing, buttonSizeX, buttonSizeY), "Play")) {
			exitTabs();
			save ();
			play ();
			exitLauncher ();
		}	

	}

	//sets new active tab and resets old tab
	public void setActiveTab (ITab inTab)
	{
		if (activeTab != null) {
			activeTab.exit ();
		}

		activeTab = inTab;
	}

	//add new config-value with default value
	public void addConfigValue<T> (string inKey, T inValue)
	{
		configData.Add (inKey, inValue);
	}

	//sets value for given key
	public void setConfigValue<T> (string inKey, T inValue)
	{
		if (configData.ContainsKey (inKey) && !configData[inKey].Equals (inValue)) {
			configData [inKey] = inValue;
		}
	}

	//returns value for given key
	public T getConfigValue<T> (string inKey)
	{
		return (T)configData [inKey];
	}
	
	//returns the current unity gui-skin
	public GUISkin getSkin ()
	{
		return guiSkin;
	}
	
	//save values on exit
	public void OnApplicationQuit ()
	{
		exitTabs ();
		save ();
	}
	
	//end application
	protected void exitLauncher ()
	{
		#if UNITY_EDITOR
		UnityEditor.EditorApplication.isPlaying = false;
		#else
		Application.Quit();
		#endif
	}
	
	//calls init of all tabs
	private void initTabs ()
	{
		foreach (ITab t in tabs) {
			t.init ();
		}

	}

	//calls exit of all tabs
	private void exitTabs ()
	{
		foreach (ITab t in tabs) {
			t.exit ();
		}
	}
	
}
