/*
 * Lets a GameObject's transform take part in saving: getSaveObject packs it into a new SaveData,
 * and setLoadedData applies loaded data back onto the same GameObject.
 */
using UnityEngine;

public class SaveTransfomData : MonoBehaviour, ISavableObject
{
    /// <summary>
    /// Serialized, so the guid is stored with the object.
    /// </summary>
    [SerializeField]
    private string _guidintern = string.Empty;

    public string guid
    {
        get
        {
            return _guidintern;
        }
        set
        {
            _guidintern = value;
        }
    }

    public SaveData getSaveObject()
    {
        SaveData sd = new SaveData();
        sd.addTransformData(gameObject);
        return sd;
    }

    public void setLoadedData(SaveData loadedData)
    {
        loadedData.getTransformData(gameObject);
    }
}
