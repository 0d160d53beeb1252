/*
 * Marks a level loaded as soon as its load starts, not when it finishes; isLoading tells whether
 * any started load is still running.
 */
using UnityEngine;
using System.Collections.Generic;

// Loads the game's levels additively and knows which are loaded.
public class SceneLoader : MonoBehaviour
{
	private Dictionary<string, bool> loadedLevels = new Dictionary<string, bool> ();
	private List<AsyncOperation> loading = new List<AsyncOperation> ();

	public void Awake ()
	{
		Manager.sceneLoader = this;
	}

	public Dictionary<string, bool> getLoadedLevelsList ()
	{
		return loadedLevels;
	}

	public void loadLevelAdditiv (string levelName)
	{
		loading.Add (Application.LoadLevelAdditiveAsync (levelName));
		loadedLevels [levelName] = true;
	}

	public bool isLoading ()
	{
		// Drops finished operations first, so the list holds only pending loads.
		loading.RemoveAll (operation => operation.isDone);
		return loading.Count > 0;
	}
}
