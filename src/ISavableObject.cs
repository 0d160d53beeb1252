/// <summary>
/// An object with a guid whose values getSaveObject gives and setLoadedData takes back.
/// </summary>
public interface ISavableObject
{
	string guid { get; set; }

	SaveData getSaveObject ();

	void setLoadedData (SaveData loadedData);
}
