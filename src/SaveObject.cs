/*
 * Pairs a component to be saved with the id its data is stored under.
 */
using System;
using UnityEngine;

[Serializable]
public class SaveObject
{
    [SerializeField]
    public MonoBehaviour objectReference;

    public string uniqueId = string.Empty;
}
