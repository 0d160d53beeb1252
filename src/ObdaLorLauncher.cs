/*
 * Fills the base class's tab list, starts the platform's game executable and persists config
 * values through PlayerPrefs. The base Start calls createTabs, then load, then each tab's init, so
 * load restores only keys already in configData by then. Values are mapped by runtime type: int
 * and string directly, bool as int 1 or 0; other types are skipped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

public class ObdaLorLauncher:ALauncher
{
	//start-path of game
	private string path =  "./";
	private string filename = string.Empty;
	private bool supportedOS = true;

	public ObdaLorLauncher ()
	{}

	// Use this for initialization
	public override void createTabs ()
	{
		// The first tab added becomes the active one, so this order sets the default tab.
		tabs.Add(new TabVideo(this));
		tabs.Add(new TabInput(this));

		//select first tab as default
		setActiveTab(tabs[0]);

	}


	public override void play ()
	{
		if (Application.platform == RuntimePlatform.WindowsPlayer) {
			filename = "ObdaLor.exe";
		}else if(Application.platform == RuntimePlatform.OSXPlayer){
			filename = "ObdaLor.app";
		}else if(Application.platform == RuntimePlatform.LinuxPlayer){
			// IntPtr.Size is 8 in a 64-bit process, so a 64-bit Linux player starts the x86_64
			// build.
			if(System.IntPtr.Size == 8){
				filename = "ObdaLor.x86_64";
			}else{
				filename = "ObdaLor.x86";
			}
		}else{
			supportedOS = false;
		}

		if(supportedOS){
			Process process = new Process();
			process.StartInfo.FileName = filename;
			// The start path is passed as the only command-line argument.
			process.StartInfo.Arguments = path;
			process.Start();
		}

	}



	//////SAVE-LOAD METHODS//////

	public override void save ()
	{
		//create keyList from configData to avoid an exception
	    List<string> keyList = new List<string>();
		
		foreach (DictionaryEntry de in configData){
			keyList.Add(de.Key.ToString());
		}
		
		foreach(string key in keyList ){
			if(configData[key].GetType().Equals(typeof(int))){
				PlayerPrefs.SetInt(key,(int)configData[key]);
			}else if(configData[key].GetType().Equals(typeof(string))){
				PlayerPrefs.SetString(key,configData[key].ToString());
			}else if(configData[key].GetType().Equals(typeof(bool))){
				if((bool)configData[key]){
					PlayerPrefs.SetInt(key,1);
				}else{
					PlayerPrefs.SetInt(key,0);
				}
			}else{
			}
		}
		
		PlayerPrefs.Save();
	}
	
	public override void load ()
	{
		
		List<string> keyList = new List<string>();
		
		foreach(DictionaryEntry de in configData){
			keyList.Add(de.Key.ToString());
		}
		
		// Keys come from the copied list because assigning configData[key] while enumerating the
		// Hashtable would invalidate its enumerator.
		foreach( string key in keyList ){
			if(PlayerPrefs.HasKey(key)){
				if(configData[key].GetType().Equals(typeof(int))){
					configData[key] = PlayerPrefs.GetInt(key);
				}else if(configData[key].GetType().Equals(typeof(string))){
					configData[key] = PlayerPrefs.GetString(key);
				}else if(configData[key].GetType().Equals(typeof(bool))){
					// A stored 0 reads as false and any other int as true, matching save.
					if(PlayerPrefs.GetInt(key) == 0){
						configData[key] = false;
					}else{
						configData[key] = true;
					}
				}else{ 
				}
			}
		}
	}
	
}
