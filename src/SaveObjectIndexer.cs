/*
 * Registers itself with the save game data in play mode and holds an array copy of the SaveObjects
 * passed to it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SaveObjectIndexer : MonoBehaviour
{
    public int objectCount = 0;

    public SaveObject[] gatheredData;

    public string indexerName = string.Empty;

    public void Start()
    {
        if (Application.isPlaying)
        {
            Manager.saveGameData.addIndexer(this);
        }
    }

    public void setSaveObjectData(List<SaveObject> inData)
    {
        objectCount = inData.Count;
        // A new array is allocated on each call, so later changes to the passed list do not affect
        // gatheredData.
        gatheredData = new SaveObject[objectCount];
        for (int i = 0; i < objectCount; i++)
        {
            gatheredData[i] = inData[i];
        }
    }
}
