using UnityEngine;
using System;

// When the current playthrough began and whether it has been saved; both go into the savegame.
// A game reset begins a new playthrough, unless a savegame's data is loaded after it.
public class PlaythroughTracker : MonoBehaviour, ISavableObject
{
	private static PlaythroughTracker _instance = null;
	[SerializeField]
	[HideInInspector]
	private string _guidintern = string.Empty;
	public string guid {
		get { return _guidintern; }
		set { _guidintern = value; }
	}
	private int _startTime = 0;
	private bool _saved = false;

	public void Awake ()
	{
		_instance = this;
		newPlaythrough ();
	}

	public void Start ()
	{
		Manager.eResetGame -= newPlaythrough;
		Manager.eResetGame += newPlaythrough;
	}

	public static PlaythroughTracker getInstance ()
	{
		return _instance;
	}

	private void newPlaythrough ()
	{
		_startTime = (int)(DateTime.Now - new DateTime (2000, 1, 1)).TotalSeconds;
		_saved = false;
	}

	// seconds since 2000-01-01 (local time)
	public int getCurrentStartTime ()
	{
		return _startTime;
	}

	public bool getSaved ()
	{
		return _saved;
	}

	public SaveData getSaveObject ()
	{
		_saved = true;
		SaveData saveData = new SaveData ();
		saveData.addData ("startTime", _startTime);
		return saveData;
	}

	public void setLoadedData (SaveData loadedData)
	{
		_startTime = (int)loadedData.getData ("startTime");
		_saved = true;
	}
}
